/*
 * Offers rewarded video ads in endless mode, and each fully watched ad adds one to the game
 * manager's HP50Seri. Time is frozen while an ad plays and restored in the result callback.
 * RewSayi counts completed views; Update hides stars and the button as it grows, and Sifirla
 * brings the button back 120 s after a view.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class SinirsizModReward : MonoBehaviour {
	public OyunMenejeri GM;
	public TweenAlpha RewMenu;
	public int RewSayi;
	public TweenAlpha RewBtn;

	public TweenAlpha Yildiz1;
	public TweenAlpha Yildiz2;

	// Use this for initialization
	void Start () {
		GM = FindObjectOfType<OyunMenejeri>();
	}
	
	// Update is called once per frame
	void Update () {
		// At 1 and 2 views the matching star fades out, and at 3 the button is hidden on every
		// frame.
		if(RewSayi == 1){
			Yildiz1.PlayReverse();
		}
		
		if(RewSayi == 2){
			Yildiz2.PlayReverse();
		}

		if(RewSayi == 3){
			RewBtn.PlayReverse();
		}

	}

	public void ShowRewardedAd()
	{
		if (Advertisement.IsReady("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
			Time.timeScale = 0f;
		}
	}

	public void Aciyor(){
		Time.timeScale = 0;
	}

	public void Kapiyor(){
		Time.timeScale = 1;
	}

	private void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		// Only a finished ad pays out and schedules the button to return; a skipped or failed ad
		// just closes the menu.
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			GM.HP50Seri += 1;
			Time.timeScale = 1f;
			
			RewMenu.PlayReverse();
			RewSayi ++;
			RewBtn.PlayReverse();
			Invoke("Sifirla" , 120);
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			Time.timeScale = 1f;
			RewMenu.PlayReverse();
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			Time.timeScale = 1f;
			RewMenu.PlayReverse();
			break;
		}
	}

	/// <summary>
	/// Re-shows the button while fewer than four ads have paid out.
	/// </summary>
	void Sifirla(){
		if(RewSayi < 4){
			RewBtn.PlayForward();
		}
	}

	
}
