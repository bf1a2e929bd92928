/*
 * Runs a character picker that steps a shared static index through a sprite list and shows each
 * character as owned or for sale. Ownership is stored in PlayerPrefs under the character's index
 * as a string, where 1 means unlocked. Start loads the saved index from DataScript, and
 * SaveCurrentId writes it back. Next, Previous and Unlock each end by refreshing the button and
 * telling TutorialStateMachine what happened.
 */
using UnityEngine;
using UnityEngine.UI;


public class CharacterSystem : MonoBehaviour {

    
    public int maxId;

	public Sprite[] sprites;
	public Image characterImage;

    private int verson =2;


	public Text unlockBtnText;

    public Button unlockButton;

    public static CharacterSystem instance;

    public Color[] charsColor;

    public Color white;


    public int numChar;
    
    
	/// <summary>
	/// Static, so other scripts can read the chosen index without a reference to this component.
	/// </summary>
	public static int currentId =0;

    void Awake()
    {
        instance = this;
    }
    
    
	void Start () 
	{

        // This runs before the first refresh, so the saved character is the one shown on entry.
        currentId = DataScript.Instance.GetCurrentId();
        

        characterImage.sprite = sprites[currentId];

		UpdateUnlockButtonText();
        white = new Color(255, 255, 255, 255);
    }



	public void Next()
	{
        SoundManager.Instance.MakeClickSound();

        currentId++;
		// Wraps past the last index back to 0; for example, with maxId 21, stepping from 21 gives
		// 0.
		if (currentId > maxId) {
			currentId = 0; 
		}
        

		characterImage.sprite = sprites[currentId];

		UpdateUnlockButtonText();


        TutorialStateMachine.instance.ChangeCharacter();
    }

	public void Previous()
	{
        SoundManager.Instance.MakeClickSound();
        currentId--;
		if (currentId < 0)
		{
			currentId = maxId;
		}
		characterImage.sprite = sprites[currentId];
        
        

		UpdateUnlockButtonText();

        TutorialStateMachine.instance.ChangeCharacter();
    }

	public void UpdateUnlockButtonText()
	{
		// When unlocked, the button shows the name and is disabled, and the image takes that
		// character's colour. Otherwise it shows the price on an active button.
		if(HasUnlock(currentId))
		{
			unlockBtnText.text = GetCharName(currentId);
            unlockButton.interactable = false;
            characterImage.color = charsColor[currentId];
		}
		else
		{
            characterImage.color = white;
			unlockBtnText.text = GetPriceOfChar(currentId).ToString();
            unlockButton.interactable = true;
        }
	}

	public bool HasUnlock(int id)
	{
		// A missing key reads as 0, so a character that was never bought counts as locked.
		if (PlayerPrefs.GetInt(id.ToString()) == 1)
			return true;
		else
			return false;
	}

	public void SaveCurrentId()
	{
        DataScript.Instance.SetCurrentId(currentId);
    }

	public int GetPriceOfChar(int id)
	{
        // Every id costs the same, whatever is passed in.
        return 5000;
    }

	public string GetCharName(int id)
	{
        switch (id) {
		case 0:
                return "Madara";
		case 1:
                return "Zoro";
		case 2:
                return "Vegeta";
		case 3:
                return "Goku";
		case 4:
                return "Neji";
		case 5:
                return "Itachi";
		case 6:
                return "Deidara";
		case 7:
                return "Picollo";
		case 8:
                return "Buu";
		case 9:
                return "Sasuke";
		case 10:
                return "Shiusi";
		case 11:
                return "Trunks";
		case 12:
                return "Semi Cell";
		case 13:
                return "Hitsuyaga";
		case 14:
                return "Frizea";
		case 15:
                return "Luffy";
        case 16:
            return "Kiba";
        case 17:
            return "Haku";
        case 18:
            return "Ichigo";
		case 19:
                return "Sage Naruto";
        case 20:
            return "Kakashi";
        case 21:
            return "Enel";
            
            

        
		// Any id above 21 falls back to this generic name.
		default:
			return "Hero";
		}
	}

	public bool CanPlay()
	{
		if (HasUnlock(currentId))
			return true;
		else
			return false;
	}

	public void Unlock()
	{
		// The flag is written and saved before the coins are deducted. The refresh then reads the
		// new flag and shows the name.
		if (DataScript.coin >= GetPriceOfChar(currentId))
		{
			PlayerPrefs.SetInt(currentId.ToString(), 1);
			PlayerPrefs.Save();
            DataScript.Instance.BuyCharacter(GetPriceOfChar(currentId));

            SoundManager.Instance.MakeUnlockSound();

            UpdateUnlockButtonText();
            TutorialStateMachine.instance.UnlockBtnClick();
		}
		else
		{
			SoundManager.Instance.MakeClickSound();
		}
    }
    public void UnlockAll()
    {
        for (int i = 0; i <= maxId; i++)
        {
            PlayerPrefs.SetInt(i.ToString(), 1);
        }
        PlayerPrefs.Save();
    }

}
