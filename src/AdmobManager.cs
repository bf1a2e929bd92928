using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Scene-persistent singleton that shows the banner and the full-screen ad through the ad service's
/// clients, which the scene hands in. Nothing is shown once ads are removed.
/// </summary>
public class AdmobManager : MonoBehaviour
{
	public static AdmobManager Instance;
	public bool isRemoveAds;
	public string bannerId;
	public string fullBannerId;
	// seconds of real time between two full-screen ads
	public float timeBetweenFullBanner = 60;
	public IBannerClient bannerClient;
	public IInterstitialClient interstitialClient;
	private float lastFullBannerTime;

	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
			bannerClient.CreateBannerView (bannerId, AdSize.SmartBanner, AdPosition.Bottom);
			bannerClient.LoadAd (new AdRequest ());
			interstitialClient.CreateInterstitialAd (fullBannerId);
			interstitialClient.LoadAd (new AdRequest ());
		} else if (this != Instance) {
			Destroy (gameObject);
		}
	}

	void Start ()
	{
		isRemoveAds = DataScript.Instance.IsBuyRemoveAds ();
		ShowBanner ();
	}

	public void ShowBanner ()
	{
		if (!isRemoveAds) {
			bannerClient.ShowBannerView ();
		}
	}

	public void HideBanner ()
	{
		bannerClient.HideBannerView ();
	}

	public void ShowFullBanner ()
	{
		if (isRemoveAds) {
			return;
		}
		if (interstitialClient.IsLoaded ()) {
			interstitialClient.ShowInterstitial ();
			lastFullBannerTime = Time.realtimeSinceStartup;
		}
		interstitialClient.LoadAd (new AdRequest ());
	}

	public void CheckTimeToShowFullBanner ()
	{
		if (Time.realtimeSinceStartup - lastFullBannerTime >= timeBetweenFullBanner) {
			ShowFullBanner ();
		}
	}
}
