using UnityEngine;

/// <summary>
/// The menu's first-play guide: on the first launch the welcome panel stays up and the menu buttons
/// are hidden until a character is unlocked. Its play handler opens the tutorial the first time.
/// </summary>
public class TutorialStateMachine : MonoBehaviour
{
	public static TutorialStateMachine instance;
	public GameObject buttonGroup;
	public GameObject welcomePanel;
	// points at the unlock button while the shown character is locked
	public GameObject unlockHint;
	public bool isFirstimePlay;

	void Awake ()
	{
		instance = this;
	}

	public void ShowWelcomePanel ()
	{
		isFirstimePlay = true;
		welcomePanel.SetActive (true);
		buttonGroup.SetActive (false);
		ChangeCharacter ();
	}

	public void ChangeCharacter ()
	{
		unlockHint.SetActive (isFirstimePlay && !CharacterSystem.instance.CanPlay ());
	}

	public void UnlockBtnClick ()
	{
		if (isFirstimePlay) {
			isFirstimePlay = false;
			welcomePanel.SetActive (false);
			unlockHint.SetActive (false);
			buttonGroup.SetActive (true);
		}
	}

	public void PlayBtnClick ()
	{
		SoundManager.Instance.MakeClickSound ();
		if (!CharacterSystem.instance.CanPlay ()) {
			return;
		}
		CharacterSystem.instance.SaveCurrentId ();
		if (!PlayerPrefs.HasKey ("firstTime") || PlayerPrefs.GetInt ("firstTime") != 0) {
			PlayerPrefs.SetInt ("firstTime", 0);
			PlayerPrefs.Save ();
			Application.LoadLevel (2);
		} else {
			Application.LoadLevel (1);
		}
	}
}
