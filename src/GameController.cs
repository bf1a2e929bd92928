/*
 * Runs a level's pause, resume and game-over flow through a shared GameStateManager, and reacts to
 * each state change with panels, banner ads and Time.timeScale. Awake subscribes to the manager's
 * event and then sets Playing, so the handler also runs once when the scene starts. Coins earned
 * in the level build up in currentCoin and are added to DataScript's saved total only through
 * AddCoinToData, which Quit calls before loading scene 0. GameStateManager is a lazily created
 * singleton that records the previous state before it raises OnStateChange.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {

    
    public float delayGameOver;
   
    public GameObject gameOverPanel;
    public GameObject pausePanel;
    public GameStateManager GSM;
    public static GameController Instance;
    public GameObject scoreTxt;
    public int currentCoin;
    void Awake()
    {
        Instance = this;
        GSM = GameStateManager.Instance();
        // The subscription comes before SetGameState, so the handler sees the opening switch to
        // Playing.
        GSM.OnStateChange += ProcessWhenGameStateChange;
        GSM.SetGameState(GameState.Playing);
		if (AdmobManager.Instance != null) {
			AdmobManager.Instance.HideBanner ();
		}
        currentCoin = 0;
    }

    

    void ProcessWhenGameStateChange()
    {
        Debug.Log("Gamestate change from " + GSM.lastGameState + " to " + GSM.gameState);
        GameState lastState = GSM.lastGameState;
        switch (GSM.gameState)
        {
            case GameState.GameOver:
                if (gameOverPanel == null)
                {
                    Debug.Log("Game over panel Null???");
                }
                else
                {
					AdmobManager.Instance.ShowBanner ();
					AdmobManager.Instance.CheckTimeToShowFullBanner ();
					Time.timeScale = 0;
                    // Order matters: SetHighScore compares currentScore, so ResetScore must come
                    // after both saves.
                    DataScript.Instance.SaveScore();
                    DataScript.Instance.SetHighScore();
                    DataScript.Instance.ResetScore();
                    gameOverPanel.SetActive(true);


                }
                break;
			case GameState.Paused:
				if (pausePanel == null) {
					Debug.Log("Pause panel null roi ??");
				} else {
					pausePanel.SetActive (true);
					AdmobManager.Instance.ShowBanner ();
					Time.timeScale = 0;
				}
                break;
            case GameState.Playing:
                Time.timeScale = 1;
                // Only a return from Paused hides the pause panel and the banner; the opening
                // switch to Playing leaves them alone.
                if (lastState == GameState.Paused)
                {
					if (pausePanel != null) {
						pausePanel.SetActive (false);
					}
					AdmobManager.Instance.HideBanner (); 
                }
                break;
        }
    }
    public IEnumerator GameOver()
    {
        // WaitForSeconds uses scaled time, so this wait needs a nonzero Time.timeScale to finish.
        yield return new WaitForSeconds(delayGameOver);
        GSM.SetGameState(GameState.GameOver);
    }

    public void Pause()
    {
        GSM.SetGameState(GameState.Paused);
    }

    public void Resume()
    {
        GSM.SetGameState(GameState.Playing);
    }
    public void Quit()
    {
		if (GSM.gameState == GameState.Paused) {
			AdmobManager.Instance.CheckTimeToShowFullBanner ();
		}
		AdmobManager.Instance.ShowBanner ();
        AddCoinToData();
        Application.LoadLevel(0);
    }

	public void AddCoinWhenKillEnemy(int coin)
    {
        currentCoin += coin;
        UI_Coin.instance.SetUICoin(currentCoin);
    }

    public void AddCoinToData()
    {
        DataScript.Instance.AddCoin(currentCoin);
    }
}

public class GameStateManager
{

    private static GameStateManager _instance = null;

    public event OnStateChangeHandler OnStateChange;

    public GameState gameState { get; private set; }

    public GameState lastGameState { get;  private set; }

    protected GameStateManager() { }

    public static GameStateManager Instance() {
        if (_instance == null) {
            _instance = new GameStateManager();
        }
        return _instance;
    }
    public void SetGameState(GameState newGameState)
    {
        // The previous state is stored before the new one, so handlers can read the transition
        // from lastGameState.
        lastGameState = gameState;
        gameState = newGameState;
        if (OnStateChange != null)
        {
            OnStateChange();
        }
    }
}
