/*
 * Counts app launches in the "rate" preference and shows a rating request panel once the count
 * passes numPlayToRate. Either panel button writes a value of 77, which stops the panel from
 * appearing again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusCoinScript : MonoBehaviour
{
    public GameObject demandPanel;
    public int rate_reward_coin;
    public int numPlayToRate;

    void Start()
    {
        if (!PlayerPrefs.HasKey("rate"))
        {
            PlayerPrefs.SetInt("rate", 0);
            PlayerPrefs.Save();
        }
        int playCount = PlayerPrefs.GetInt("rate");
        // With numPlayToRate 3, the first four starts raise the count from 0 to 4, and every later
        // start with the count still at 4 shows the panel.
        if (playCount <= numPlayToRate)
        {
            playCount++;
            PlayerPrefs.SetInt("rate", playCount);
        }
        else if (playCount == numPlayToRate + 1)
        {
            demandPanel.SetActive(true);
        }
    }

    public void RateButtonClick()
    {
        SoundManager.Instance.MakeClickSound();
        PlayerPrefs.SetInt("rate", 77);
        PlayerPrefs.Save();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.elbetor.animewar");
        demandPanel.SetActive(false);
    }

    public void ClickNo()
    {
        SoundManager.Instance.MakeClickSound();
        PlayerPrefs.SetInt("rate", 77);
        PlayerPrefs.Save();
        demandPanel.SetActive(false);
    }

    public void OKButonClick()
    {

    }

    public void ResetData()
    {
        // Clears every PlayerPrefs key, so the launch count, the daily-reward state and the stored
        // coin total all start over.
        PlayerPrefs.DeleteAll();
    }

}
