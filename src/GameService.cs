/*
 * Single persistent instance kept across scene loads. It exposes leaderboard and connection
 * methods that are empty or return fixed values, plus a connectivity check that fetches the start
 * of a web page and treats any non-empty text as online.
 */
using System;
using System.Net;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameService : MonoBehaviour
{
    public static GameService Instance;

    public int hiScore = 100;
    private string leaderBoardId = "Anime War LeaderBoard";

    void Awake()
    {
        // The first instance becomes Instance and survives scene loads; any later copy destroys
        // its own GameObject.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
        }
    }

    public void ManualConnect() {
    }

    public bool HasConnected() {
        return false;
    }

    public void ShowLeaderBoard()
    {
    }

    public void SubmitScore()
    {
    }

    void OnPlayerConnected()
    {
    }

    void OnPlayerDisconnected()
    {
    }

    /// <summary>
    /// Returns false only when GetHtmlFromUri yields an empty string; both other branches return
    /// true.
    /// </summary>
    public bool CheckConnection()
    {
        string HtmlText = GetHtmlFromUri("http://google.com");
        if (HtmlText == string.Empty)
        {
            return false;
        }
        else if (!HtmlText.Contains("schema.org/WebPage"))
        {
            return true;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Returns an empty string for a status outside 200 to 298, or for any exception from the
    /// request or the read. On success the result holds all 80 array slots, including any the read
    /// left unfilled.
    /// </summary>
    public string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(resp.GetResponseStream()))
                    {
                        //We are limiting the array to 80 so we don't have
                        //to parse the entire html document
                        char[] cs = new char[80];
                        reader.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            return string.Empty;
        }
        return html;
    }
}
