/*
 * Button handlers that play the shared click sound and then open a store page for another game in
 * the platform's default URL handler.
 */
using UnityEngine;

public class AdvertiseOtherGameScript : MonoBehaviour
{

    public void DownloadSaiyanGame()
    {
        SoundManager.Instance.MakeClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.brabevel.minisaiyantapbattle");
    }

    public void DownloadNarutoGame()
    {
        SoundManager.Instance.MakeClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.brabevel.ninja.akatsuki");
    }

}
