/*
 * Checks keys each frame: R reloads the current scene, and Escape pauses, resumes, or quits from
 * game over, depending on GameController's state.
 */
using UnityEngine;

public class MyUtils : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.R)) {
			Application.LoadLevel (Application.loadedLevel);
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			switch (GameController.Instance.GSM.gameState) {
			case GameState.Playing:
				GameController.Instance.Pause ();
				break;
			case GameState.Paused:
				GameController.Instance.Resume ();
				break;
			case GameState.GameOver:
				GameOverPanel.Quit ();
				break;
			}
		}
	}
}
