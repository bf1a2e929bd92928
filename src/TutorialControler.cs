/*
 * Runs the tutorial script as a singleton. Enemies call it when they stop or die, and it gates the
 * player's taps, moves the pointing hand, steps through the text strings, activates the next enemy
 * and finally shows the finish panel. A tap is accepted only while canClick is true and only on
 * the side isRight names. Accepting one flips isRight and clears canClick until an enemy reopens
 * it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TutorialControler : MonoBehaviour
{
    public static TutorialControler instance;
    public GameObject[] enemies;
    public bool canClick;
    public int currentStep;
    public int maxStep = 5;
    public Skill2Button skillBtnRight;
    public Text tutorialText;
    public string[] tutorialtxtString;
    private int currentTextId;
    public GameObject finishPanel;
    public Transform tutorialHandPointRight;
    public Transform tutorialHandPointLeft;
    public GameObject tutorialHand;
    public bool isRight = true;
    void Awake()
    {
        instance = this;   
    }
	void Update ()
	{
	    if (Input.GetMouseButtonDown(0)&&canClick)
	    {
            // Taps in the bottom fifth of the screen are ignored (integer division, e.g. 1920/5 =
            // 384 pixels). A tap exactly at the horizontal middle matches neither side.
            if(Input.mousePosition.y > Screen.height/5)
            {
                if(Input.mousePosition.x > Screen.width/2 && isRight)
                {
                    ClickRight();
                    ChangeTutorialText();
                }
                else if (Input.mousePosition.x < Screen.width / 2 && !isRight)
                {
                    ClickLeft();
                    ChangeTutorialText();
                }
            }
	    }
        AdmobManager.Instance.HideBanner();
    }

    public void EnableSKillBtn()
    {
        skillBtnRight.foreGround.gameObject.SetActive(false);
        skillBtnRight.canUseSkill = true;
    }

    public void ClickRight()
    {
        isRight = !isRight;
        PlayerController.Instance.MoveRightInTutorial();
        canClick = false;
        HideHand();
    }

    public void ClickLeft()
    {
        isRight = !isRight;
        PlayerController.Instance.MoveLeftInTutorial();
        canClick = false;
        HideHand();
    }

    public void ShowFinishPanel()
    {
        tutorialText.text = "Finish Tutorial!";
        StartCoroutine("ThreadFinish");
    }

    IEnumerator ThreadFinish()
    {
        yield return new WaitForSeconds(2f);
        tutorialText.gameObject.SetActive(false);
        finishPanel.SetActive(true);
        AdmobManager.Instance.ShowFullBanner();
    }

    public void NextStep()
    {
        StartCoroutine("AutoNextStep");
    }

    IEnumerator AutoNextStep()
    {
       yield return new WaitForSeconds(1f);
        // Activation waits one second. Example: with maxStep 5, going from step 4 to 5 activates
        // nothing.
        currentStep++;
        if(currentStep < maxStep)
        {
            enemies[currentStep].SetActive(true);
        }
    }

    public void ShowHand()
    {
        if (isRight)
        {
            tutorialHand.transform.position = tutorialHandPointRight.position;
        }
        else
        {
            tutorialHand.transform.position = tutorialHandPointLeft.position;
        }
       
        tutorialHand.SetActive(true);
    }

    public void HideHand()
    {
        tutorialHand.SetActive(false);
    }

    public void ChangeSide()
    {
        canClick = true;
    }

    public void ChangeTutorialText()
    {
        // The id is incremented before use, so the first call shows element 1. An id past the
        // array's end throws IndexOutOfRangeException.
        currentTextId++;
        tutorialText.text = tutorialtxtString[currentTextId];
    }

    public void Ready()
    {
        Application.LoadLevel(0);
    }

    public void PlayAgain()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
