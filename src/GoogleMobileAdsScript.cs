/*
 * Loads one rewarded and one interstitial ad at Awake and publishes this instance through a static
 * field. The rewarded ad's handlers are attached before its load starts, so a load that completes
 * at once still enables CanvasUI's reward button. An earned reward only sets
 * CanvasUI.IsRewardEarned.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class GoogleMobileAdsScript : MonoBehaviour {

	public static GoogleMobileAdsScript googleMobileAdsScript;
	// Camera scroll per frame, and the distance left to scroll; MainFunc spends it.
	public static float speedZ;
	public static float moveZ;

	private RewardedAd rewardedAd;
	private InterstitialAd interstitial;

	void Awake () {
		googleMobileAdsScript = this;
		rewardedAd = new RewardedAd ("rewarded");
		rewardedAd.OnAdLoaded += HandleVideoLoaded;
		rewardedAd.OnUserEarnedReward += HandleRewarded;
		rewardedAd.LoadAd (new AdRequest ());
		interstitial = new InterstitialAd ("interstitial");
		interstitial.LoadAd (new AdRequest ());
	}

	void HandleVideoLoaded (object sender, EventArgs args) {
		// A load that completes before CanvasUI's static is set enables no button.
		if (CanvasUI.canvasUI != null) {
			CanvasUI.canvasUI.EnableBtReward ();
		}
	}

	void HandleRewarded (object sender, EventArgs args) {
		CanvasUI.canvasUI.IsRewardEarned = true;
	}

	public bool isLoadedVideo () {
		return rewardedAd.IsLoaded ();
	}

	public void RewardVideo () {
		if (rewardedAd.IsLoaded ()) {
			rewardedAd.Show ();
		}
	}

	public void GameOver () {
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
		interstitial.LoadAd (new AdRequest ());
	}
}
