/*
 * Hides the remove-ads button at start once DataScript reports that purchase; each public Buy
 * method plays the click sound through SoundManager and does nothing more.
 */
using UnityEngine;

public class InappPurchasesManager : MonoBehaviour
{
	public string [] idItem ;
	public GameObject removeAdsButton;
	// Use this for initialization
	void Start ()
	{

		// Needs DataScript.Instance to be set, so DataScript's Awake must already have run in this
		// scene or an earlier one.
		if (DataScript.Instance.IsBuyRemoveAds ()) {
			removeAdsButton.SetActive (false);
		}
	}

	public void BuyRemoveAds ()
	{
		SoundManager.Instance.MakeClickSound ();
	}

	public void Buy2000Coins ()
	{
		SoundManager.Instance.MakeClickSound ();
	}

	public void Buy5000Coins ()
	{
		SoundManager.Instance.MakeClickSound ();
	}

	public void Buy10000Coins ()
	{
		SoundManager.Instance.MakeClickSound ();
	}

	public void Buy20000Coins ()
	{
		SoundManager.Instance.MakeClickSound ();
	}

	public void BuyUnlockAll ()
	{
		SoundManager.Instance.MakeClickSound ();
	}

	public void BuyDoubleCoin ()
	{
		SoundManager.Instance.MakeClickSound ();
	}

}
