using UnityEngine;
using GoogleMobileAds.Api;
using System;

/// <summary>
/// Lives across scene loads. Every Saniye seconds it requests a new interstitial and tries to show
/// it 25 seconds after each request.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	private BannerView bannerView;
	private InterstitialAd interstitial;
	private RewardBasedVideoAd rewardBasedVideo;
	float deltaTime = 0.0f;
	private static string outputMessage = "";
	public float saniyetemp;
	public float Saniye = 300;
	public static string OutputMessage
	{
		set { outputMessage = value;  }
	}

	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject );
		// The countdown starts from Saniye, 300 by default unless set in the inspector.
		saniyetemp = Saniye;
	}
	
	/// <summary>
	/// Handlers are attached once here, since RewardBasedVideoAd.Instance is a shared singleton.
	/// </summary>
	void Start()
	{
		// Get singleton reward based video ad reference.
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;
		
		// Called when an ad request has successfully loaded.
		this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
	}

	void Update() {
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		// On expiry the timer resets to the full Saniye instead of carrying the overshoot. With
		// 300 that is one request roughly every 300 s of unpaused play.
		if (saniyetemp > 0) {
			saniyetemp -= Time.deltaTime;
		} else {
			saniyetemp = Saniye;
			RequestInterstitial();
		}
	}

	void OnGUI()
	{
		GUIStyle style = new GUIStyle();

		style.alignment = TextAnchor.LowerRight;
		style.fontSize = (int) (Screen.height * 0.06);
		style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);
		// This changes the button font for the shared default skin, so every later GUI.Button
		// using it gets 3% of screen height, 32 px at 1080.
		GUI.skin.button.fontSize = (int)(0.03f * Screen.height);
	}
	
	/// <summary>
	/// Handlers are attached before LoadAd so the load result events reach them.
	/// </summary>
	private void RequestBanner()
	{
		string adUnitId = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";
		// Create a smart banner at the top of the screen.
		this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
		// Called when an ad request has successfully loaded.
		this.bannerView.OnAdLoaded += this.HandleAdLoaded;
		// Called when an ad request failed to load.
		this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
		// Called when an ad is clicked.
		this.bannerView.OnAdOpening += this.HandleAdOpened;
		// Called when the user returned from the app after an ad click.
		this.bannerView.OnAdClosed += this.HandleAdClosed;
		// Called when the ad click caused the user to leave the application.
		this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
		
		// Load a banner ad.
		this.bannerView.LoadAd(createAdRequest());
	}

	/// <summary>
	/// Each call creates a new InterstitialAd and overwrites the field; only the newest one gets
	/// shown.
	/// </summary>
	private void RequestInterstitial()
	{
		string adUnitId = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";

		// Initialize an InterstitialAd.
		this.interstitial = new InterstitialAd(adUnitId);
		
		// Provide Event handlers
		// Called when an ad request has successfully loaded.
		this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
		// Called when an ad is shown.
		this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
		// Called when the ad is closed.
		this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
		
		// Load an interstitial ad.
		this.interstitial.LoadAd(createAdRequest());
		// The show attempt happens 25 s later on whatever interstitial is current then. If it has
		// not loaded, nothing retries until the next timer cycle.
		Invoke ("ShowInterstitial", 25);

	}

	/// <summary>
	/// Every request carries the same test devices, keyword, targeting values and background-color
	/// extra.
	/// </summary>
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
				.AddKeyword("game")
				.SetGender(Gender.Male)
				.SetBirthday(new DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
				.AddExtra("color_bg", "9B30FF")
				.Build();
	}

	private void RequestRewardBasedVideo()
	{
		string adUnitId = "INSERT_ANDROID_REWARD_BASED_VIDEO_AD_UNIT_ID_HERE";
		
		// Load a reward based video ad.
		this.rewardBasedVideo.LoadAd(createAdRequest(), adUnitId);
	}
	
	private void ShowInterstitial()
	{
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
		else {
			print("Interstitial is not ready yet.");
		}
	}

	private void ShowRewardBasedVideo()
	{
		if(rewardBasedVideo.IsLoaded()){
			rewardBasedVideo.Show();
		}
		else {
			print("Reward based video ad is not ready yet.");
		}
	}
	
	#region Banner callback handlers
	
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
	
	#endregion
	
	#region Interstitial callback handlers
	
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}
	
	#endregion
	
	#region RewardBasedVideo callback handlers
	
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoLoaded event received.");
	}
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleRewardBasedVideoFailedToLoad event received with message: "
		      + args.Message);
	}
	
	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoOpened event received");
	}
	
	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoStarted event received");
	}
	
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoClosed event received");
	}
	
	/// <summary>
	/// Type and amount come from the ad's reward data; they are only logged here and no reward is
	/// granted.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		print("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
	}
	
	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoLeftApplication event received");
	}
	#endregion
}
