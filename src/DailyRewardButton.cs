/*
 * Button that reflects whether DailyRewardController reports a claimable reward. Clicking it opens
 * the reward scroll panel and disables the button, while the controller grants the coins.
 */
using UnityEngine;

public class DailyRewardButton : MonoBehaviour
{
    int rewardValue = 100;
    public GameObject scrollDailyRewardPanel;

    void Start()
    {
        // Relies on DailyRewardController's Awake having already set instance and the reward flag.
        if (DailyRewardController.instance.CanGetReward())
        {
            GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
        else
        {
            GetComponent<UnityEngine.UI.Button>().interactable = false;
            GetComponent<Animator>().enabled = false;
        }
    }

    public void GetReward()
    {
        scrollDailyRewardPanel.SetActive(true);
        GetComponent<UnityEngine.UI.Button>().interactable = false;
        GetComponent<Animator>().enabled = false;
        SoundManager.Instance.MakeClickSound();

    }
}
