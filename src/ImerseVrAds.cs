/*
 * Registers ad callbacks only after the SDK reports a successful init; until then WatchAd just
 * flashes a not-available message. Otherwise it requests an ad, which starts as soon as it is
 * ready. Completion sets adCalled on the game and refills lives only when billable criteria were
 * met. Errors and unbillable views flash a short message through the in-game text.
 */
using UnityEngine;
using System.Collections;
using Britenia;
using System;

/// <summary>
/// Shows a rewarded Britenia video ad and refills lives when the view is billable.
/// </summary>
public class ImerseVrAds : MonoBehaviour
{
	public const String APP_ID = "YOUR_BRITENIA_APP_ID";				
	public const String PLACEMENT_ID = "YOUR_BRITENIA_PLACEMENT_ID";
	public GameObject adsWindow;
	public bool _isSDKReady = false;

	void Awake() {
		BriteniaSDK.OnInitSuccess += () =>  {
			Debug.Log ("SDK Ready");
			_isSDKReady = true;
			
			//Assign Callbacks
			BriteniaSDK.Ads.OnAdReady += () => {
				BriteniaSDK.Ads.StartAd ();
			};
			
			BriteniaSDK.Ads.OnAdComplete += (AdViewResult adViewResult) => {
				Root.ins.game.adCalled = true;
				StopAllCoroutines ();
				if (adViewResult.BillableCriteriaMet) {

					Root.ins.animations.fadeOut(Root.ins.Bike.inGameTextBigger,0.1f);
					Root.ins.Prefs.refillLives();


				} else {
					StartCoroutine (text ("Not Avaliable! Try After Some Time"));
				}	
				
			};
			
			BriteniaSDK.Ads.OnAdError += (string e) => {
				StartCoroutine (text ("Not Avaliable! Try After Some Time"));
			Debug.LogError("Ad load error:"+e);
			};                  
		};
		
		BriteniaSDK.Init (APP_ID);
	}
	
	//Call the request ad and the show ad functions when needed
	public void WatchAd(String placementID) {
		hideAdsWindow();

		if (!_isSDKReady) {
			StartCoroutine (text ("Not Avaliable! Try After Some Time"));
			return;
		}
		StartCoroutine (text ("Loading..."));
		Root.ins.game.adCalled = true;
		BriteniaSDK.Ads.LoadAd (placementID);
		StopAllCoroutines ();
		StartCoroutine (LoadingTextProcedure ());
	}

	IEnumerator LoadingTextProcedure()
	{
		yield return new WaitForSeconds (0f);
	}

	/// <summary>
	/// Shows the message, fading in over 0.25 s, holds 1.25 s, then fades out.
	/// </summary>
	IEnumerator text(string textString)
	{
		Root.ins.Bike.inGameTextBigger.text = textString;
		Root.ins.animations.fadeIn (Root.ins.Bike.inGameTextBigger,0.25f);
		yield return new WaitForSeconds (1.25f);
		Root.ins.animations.fadeOut (Root.ins.Bike.inGameTextBigger,0.25f);
	}


	public void hideAdsWindow()
	{
		adsWindow.SetActive(false);
	}
	
	public void showAdsWindow()
	{
		// Turns the window to the head's current yaw only, so it appears level in front of the
		// player.
		adsWindow.transform.eulerAngles = new Vector3 (0, Root.ins.chartcterHead.rotatingHead.eulerAngles.y, 0);
		adsWindow.SetActive(true);
	}
}
