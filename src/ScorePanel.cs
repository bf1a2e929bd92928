/*
 * Registers itself as the global score display and writes each score into its Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorePanel : MonoBehaviour
{
	public static ScorePanel instance;

	void Awake ()
	{
		instance = this;
	}

	public Text scoreTxt;

	public void SetScore (int score)
	{
		scoreTxt.text = score + "";
	}
}
