/*
 * Keeps the player's persistent progress in PlayerPrefs and makes it reachable through one
 * surviving instance. Awake makes the first instance global and keeps it across scene loads, while
 * later copies destroy themselves. Start adds any missing keys, sets up first-launch or
 * returning-player character data, and loads the coin and item counts into static fields. Most
 * setters write a key and call PlayerPrefs.Save straight away. Coin and item counts are also held
 * in static fields, which the add methods update before writing. The current score stays in memory
 * until SaveScore or SetHighScore writes it.
 */
using UnityEngine;

public class DataScript : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; other scripts reach the saved data through this field.
	/// </summary>
	public static DataScript Instance;
	public int currentScore;
	public int highScore;
	/// <summary>
	/// Static copies of saved values; Start loads coin and item from PlayerPrefs, and the coin and
	/// item methods below keep them in step.
	/// </summary>
	public static int coin;
    public static int health;
    public static int mana;
    public static int item;

	/// <summary>
	/// Target used by UpgradeAllHealth; Start seeds characterHealth as 4, so a fresh player is two
	/// upgrades short of it.
	/// </summary>
	public int maxHealth = 6;

	/// <summary>
	/// Cap used by CanBuyHealth and CanBuyMana for the stored item counts.
	/// </summary>
	int maxItem = 5;

	/// <summary>
	/// Multiplier used only by AddCoinWhenKillEnemy; Start and BuyDoubleCoin set it to 2 once the
	/// DoubleCoin key is nonzero.
	/// </summary>
	public int mulCoin = 1;
	// Use this for initialization
	void Awake ()
	{
		// The first instance wins and survives scene loads; a duplicate in a reloaded scene
		// destroys its own GameObject, so the original's fields stay.
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		} else if (this != Instance) {
			Destroy (gameObject);
		}
	}

	void Start ()
	{
		currentScore = 0;
		if (ScorePanel.instance != null) {
			ScorePanel.instance.SetScore (currentScore);
		}
		if (!PlayerPrefs.HasKey ("HiScore")) {
			PlayerPrefs.SetInt ("HiScore", 0);
		}
		highScore = PlayerPrefs.GetInt ("HiScore");
		// Start writes the removeAds key further down, so it is absent only before any Start or
		// RemoveAds has run. That branch grants 5000 coins, shows the welcome panel and seeds all
		// character keys as 0.
		if (!PlayerPrefs.HasKey ("removeAds")) {
			PlayerPrefs.SetInt ("Coin", 5000);
			Debug.Log ("Coin: " + 5000);
			if (TutorialStateMachine.instance != null) {
				TutorialStateMachine.instance.ShowWelcomePanel ();
			}
			InitCharData ();
		} else {
			// Returning player: character keys get InitCharDataOld's defaults, the tutorial
			// buttons are shown, and first-time play is turned off.
			InitCharDataOld ();
			if (TutorialStateMachine.instance != null) {
				TutorialStateMachine.instance.buttonGroup.SetActive (true);
				TutorialStateMachine.instance.isFirstimePlay = false;
			}
            PlayerPrefs.SetInt("firstTime", 0);
        }
		if (!PlayerPrefs.HasKey ("Item")) {
			PlayerPrefs.SetInt ("Item", 5);
		}
        if (!PlayerPrefs.HasKey("numItemHealth"))
        {
            PlayerPrefs.SetInt("numItemHealth", 1);
        }
        if (!PlayerPrefs.HasKey("numItemMana"))
        {
            PlayerPrefs.SetInt("numItemMana", 1);
        }
		if (!PlayerPrefs.HasKey ("DoubleCoin")) {
			PlayerPrefs.SetInt ("DoubleCoin", 0);
		}
		// Read after seeding, so on a first launch coin becomes 5000 here.
		coin = PlayerPrefs.GetInt ("Coin");
		item = PlayerPrefs.GetInt ("Item");
		if (HasBuyDoubleCoin ()) {
			mulCoin = 2;
		}

		if (!PlayerPrefs.HasKey ("removeAds")) {
			PlayerPrefs.SetInt ("removeAds", 0);
		}
		if (!PlayerPrefs.HasKey ("currentId")) {
			PlayerPrefs.SetInt ("currentId", 0);
		}
		if (!PlayerPrefs.HasKey ("randomMode")) {
			PlayerPrefs.SetInt ("randomMode", 0);
		}
		if (!PlayerPrefs.HasKey ("characterHealth")) {
			PlayerPrefs.SetInt ("characterHealth", 4);
		}
		// Flushes every key seeded above in one write.
		PlayerPrefs.Save ();
	}

	#region set get
	/// <summary>
	/// Any nonzero stored value counts as on.
	/// </summary>
	public bool IsEnableRandomMode ()
	{
		var check = PlayerPrefs.GetInt ("randomMode");
		if (check == 0) {
			return false;
		}

		return true;
	}

	public void TurnOnRandomMode ()
	{
		PlayerPrefs.SetInt ("randomMode", 1);
		PlayerPrefs.Save ();
	}

	public void TurnOffRandomMode ()
	{
		PlayerPrefs.SetInt ("randomMode", 0);
		PlayerPrefs.Save ();
	}

	public int GetCurrentId ()
	{
		return PlayerPrefs.GetInt ("currentId");
	}

	public void SetCurrentId (int id)
	{
		PlayerPrefs.SetInt ("currentId", id);
		PlayerPrefs.Save ();
	}

	public void RemoveAds ()
	{
		PlayerPrefs.SetInt ("removeAds", 1);
		PlayerPrefs.Save ();
	}

	public bool IsBuyRemoveAds ()
	{
		int check = PlayerPrefs.GetInt ("removeAds");
		if (check == 0) {
			return false;
		}
		return true;
	}

	public int GetCurrentHealth ()
	{
		return PlayerPrefs.GetInt ("characterHealth");
	}

	/// <summary>
	/// Adds one to characterHealth with no upper bound; the cap is applied only by
	/// UpgradeAllHealth's loop.
	/// </summary>
	public void UpgradeHealth ()
	{
		int cur = PlayerPrefs.GetInt ("characterHealth");
		cur++;
		PlayerPrefs.SetInt ("characterHealth", cur);
		PlayerPrefs.Save ();
	}

	public void UpgradeAllHealth ()
	{
		int curHealth = GetCurrentHealth ();
		// Example: stored health 4 and maxHealth 6 give two upgrades and end at 6; a value already
		// at or above 6 is left as is.
		while (curHealth < maxHealth) {
			UpgradeHealth ();
			curHealth = GetCurrentHealth ();
		}
	}

	public void AddScore ()
	{
		currentScore++;
		// Expects ScorePanel.instance to be set, since this call is not guarded the way Start's
		// is.
		ScorePanel.instance.SetScore (currentScore);
	}

	public void ResetScore ()
	{
		currentScore = 0;
	}

	public void SetHighScore ()
	{
		// Example: currentScore 12 and highScore 9 store 12; when nothing is beaten, the old value
		// is written back.
		highScore = currentScore > highScore ? currentScore : highScore;
		SaveHiScore (highScore);
	}

	public int GetHiScore ()
	{
		return PlayerPrefs.GetInt ("HiScore");
	}

	public void SaveScore ()
	{
		PlayerPrefs.SetInt ("Score", currentScore);
		PlayerPrefs.Save ();
	}

	public int GetScore ()
	{
		return PlayerPrefs.GetInt ("Score");
	}

	public void SaveHiScore (int hi)
	{
		PlayerPrefs.SetInt ("HiScore", hi);
		PlayerPrefs.Save ();
	}


	public bool HasBuyDoubleCoin ()
	{
		if (PlayerPrefs.GetInt ("DoubleCoin") == 0) {
			return false;
		}
		return true;
	}

	public void BuyDoubleCoin ()
	{
		PlayerPrefs.SetInt ("DoubleCoin", 1);
		PlayerPrefs.Save ();
		mulCoin = 2;
	}

	/// <summary>
	/// Starts from the saved Coin value rather than the static field, then copies the sum into the
	/// static field too.
	/// </summary>
	public void AddCoin (int num)
	{
		int curCoin = PlayerPrefs.GetInt ("Coin");
		curCoin += num;
		coin = curCoin;
		PlayerPrefs.SetInt ("Coin", curCoin);
		PlayerPrefs.Save ();
	}

	public void AddCoinWhenKillEnemy (int num)
	{
		// Example: num 3 with mulCoin 2 adds 6. The UI_Coin display is then refreshed, so
		// UI_Coin.instance must exist.
		coin += num * mulCoin;
		PlayerPrefs.SetInt ("Coin", coin);
		PlayerPrefs.Save ();
		UI_Coin.instance.UpdateCoin ();
	}

	public void AddRewardCoin (int num)
	{
		coin += num;
		PlayerPrefs.SetInt ("Coin", coin);
		PlayerPrefs.Save ();
	}

	public void BuyCharacter (int price)
	{
		// Deducts the price from the static coin count and saves it.
		coin -= price;
		PlayerPrefs.SetInt ("Coin", coin);
		PlayerPrefs.Save ();
	}

	public void UseItem ()
	{
		AddItem (-1);
	}

	public void AddItem (int num)
	{
		// A negative num removes items; UseItem passes -1.
		item += num;
		PlayerPrefs.SetInt ("Item", item);
	}

    public bool CanBuyHealth()
    {
        // True while the stored count is below maxItem; starting from the seeded 1, buying stays
        // allowed until the count reaches 5.
        return GetNumItemHealth() < maxItem ? true : false;
    }

    public bool CanBuyMana()
    {
        return GetNumItemMana() < maxItem ? true : false;
    }

    public int GetNumItemHealth()
    {
        return PlayerPrefs.GetInt("numItemHealth");
    }

    public void SaveItemHealth(int num)
    {
        PlayerPrefs.SetInt("numItemHealth", num);
        PlayerPrefs.Save();
    }

    public int GetNumItemMana()
    {
        return PlayerPrefs.GetInt("numItemMana");
    }

    public void SaveItemMana(int num)
    {
        PlayerPrefs.SetInt("numItemMana", num);
        PlayerPrefs.Save();
    }

    public void BuyItemHealth()
    {
        // Adds one to the stored count and saves it through SaveItemHealth; it does not consult
        // CanBuyHealth itself.
        int cur = GetNumItemHealth();
        cur++;
        SaveItemHealth(cur);
    }

    public void BuyItemMana()
    {
        int cur = GetNumItemMana();
        cur++;
        SaveItemMana(cur);
    }
	public void BuyItem ()
	{
        // Adds ten items at once through AddItem.
        AddItem(10);
	}

	/// <summary>
	/// Writes 0 only to keys "0" to "21" that don't exist yet, so values already stored are never
	/// overwritten.
	/// </summary>
	public void InitCharData ()
	{
		if (!PlayerPrefs.HasKey ("0")) {
			PlayerPrefs.SetInt ("0", 0);
		}
		if (!PlayerPrefs.HasKey ("1")) {
			PlayerPrefs.SetInt ("1", 0);
		}
		if (!PlayerPrefs.HasKey ("2")) {
			PlayerPrefs.SetInt ("2", 0);
		}
		if (!PlayerPrefs.HasKey ("3")) {
			PlayerPrefs.SetInt ("3", 0);
		}
		if (!PlayerPrefs.HasKey ("4")) {
			PlayerPrefs.SetInt ("4", 0);
		}
		if (!PlayerPrefs.HasKey ("5")) {
			PlayerPrefs.SetInt ("5", 0);
		}
		if (!PlayerPrefs.HasKey ("6")) {
			PlayerPrefs.SetInt ("6", 0);
		}
		if (!PlayerPrefs.HasKey ("7")) {
			PlayerPrefs.SetInt ("7", 0);
		}
		if (!PlayerPrefs.HasKey ("8")) {
			PlayerPrefs.SetInt ("8", 0);
		}
		if (!PlayerPrefs.HasKey ("9")) {
			PlayerPrefs.SetInt ("9", 0);
		}
		if (!PlayerPrefs.HasKey ("10")) {
			PlayerPrefs.SetInt ("10", 0);
		}if (!PlayerPrefs.HasKey ("11")) {
			PlayerPrefs.SetInt ("11", 0);
		}
		if (!PlayerPrefs.HasKey ("12")) {
			PlayerPrefs.SetInt ("12", 0);
		}
		if (!PlayerPrefs.HasKey ("13")) {
			PlayerPrefs.SetInt ("13", 0);
		}
		if (!PlayerPrefs.HasKey ("14")) {
			PlayerPrefs.SetInt ("14", 0);
		}
		if (!PlayerPrefs.HasKey ("15")) {
			PlayerPrefs.SetInt ("15", 0);
		}
		if (!PlayerPrefs.HasKey ("16")) {
			PlayerPrefs.SetInt ("16", 0);
		}
		if (!PlayerPrefs.HasKey ("17")) {
			PlayerPrefs.SetInt ("17", 0);
		}
		if (!PlayerPrefs.HasKey ("18")) {
			PlayerPrefs.SetInt ("18", 0);
		}
		if (!PlayerPrefs.HasKey ("19")) {
			PlayerPrefs.SetInt ("19", 0);
		}if (!PlayerPrefs.HasKey ("20")) {
			PlayerPrefs.SetInt ("20", 0);
		}if (!PlayerPrefs.HasKey ("21")) {
			PlayerPrefs.SetInt ("21", 0);
		}
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Same as InitCharData, except a missing key "0" is seeded with 1 instead of 0.
	/// </summary>
	public void InitCharDataOld ()
	{
		if (!PlayerPrefs.HasKey ("0")) {
			PlayerPrefs.SetInt ("0", 1);
		}
		if (!PlayerPrefs.HasKey ("1")) {
			PlayerPrefs.SetInt ("1", 0);
		}
		if (!PlayerPrefs.HasKey ("2")) {
			PlayerPrefs.SetInt ("2", 0);
		}
		if (!PlayerPrefs.HasKey ("3")) {
			PlayerPrefs.SetInt ("3", 0);
		}
		if (!PlayerPrefs.HasKey ("4")) {
			PlayerPrefs.SetInt ("4", 0);
		}
		if (!PlayerPrefs.HasKey ("5")) {
			PlayerPrefs.SetInt ("5", 0);
		}
		if (!PlayerPrefs.HasKey ("6")) {
			PlayerPrefs.SetInt ("6", 0);
		}
		if (!PlayerPrefs.HasKey ("7")) {
			PlayerPrefs.SetInt ("7", 0);
		}
		if (!PlayerPrefs.HasKey ("8")) {
			PlayerPrefs.SetInt ("8", 0);
		}
		if (!PlayerPrefs.HasKey ("9")) {
			PlayerPrefs.SetInt ("9", 0);
		}
		if (!PlayerPrefs.HasKey ("10")) {
			PlayerPrefs.SetInt ("10", 0);
		}if (!PlayerPrefs.HasKey ("11")) {
			PlayerPrefs.SetInt ("11", 0);
		}
		if (!PlayerPrefs.HasKey ("12")) {
			PlayerPrefs.SetInt ("12", 0);
		}
		if (!PlayerPrefs.HasKey ("13")) {
			PlayerPrefs.SetInt ("13", 0);
		}
		if (!PlayerPrefs.HasKey ("14")) {
			PlayerPrefs.SetInt ("14", 0);
		}
		if (!PlayerPrefs.HasKey ("15")) {
			PlayerPrefs.SetInt ("15", 0);
		}
		if (!PlayerPrefs.HasKey ("16")) {
			PlayerPrefs.SetInt ("16", 0);
		}
		if (!PlayerPrefs.HasKey ("17")) {
			PlayerPrefs.SetInt ("17", 0);
		}
		if (!PlayerPrefs.HasKey ("18")) {
			PlayerPrefs.SetInt ("18", 0);
		}
		if (!PlayerPrefs.HasKey ("19")) {
			PlayerPrefs.SetInt ("19", 0);
		}if (!PlayerPrefs.HasKey ("20")) {
			PlayerPrefs.SetInt ("20", 0);
		}if (!PlayerPrefs.HasKey ("21")) {
			PlayerPrefs.SetInt ("21", 0);
		}
		PlayerPrefs.Save ();
	}
	#endregion
}
