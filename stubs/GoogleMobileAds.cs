// Stand-in for the Google Mobile Ads plug-in: no ad network is reached, an ad loads at once,
// and Show prints one line.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
	}

	public class InterstitialAd {
		public event EventHandler<EventArgs> OnAdLoaded;
		protected string kind = "interstitial";
		bool loaded;

		public InterstitialAd (string adUnitId) { }
		public void LoadAd (AdRequest request) {
			loaded = true;
			OnAdLoaded?.Invoke (this, EventArgs.Empty);
		}
		public bool IsLoaded () { return loaded; }
		public virtual void Show () {
			loaded = false;
			Console.WriteLine ("[ad] " + kind + " shown");
		}
	}

	// Showing it grants its reward.
	public class RewardedAd : InterstitialAd {
		public event EventHandler<EventArgs> OnUserEarnedReward;

		public RewardedAd (string adUnitId) : base (adUnitId) { kind = "rewarded video"; }
		public override void Show () {
			base.Show ();
			OnUserEarnedReward?.Invoke (this, EventArgs.Empty);
		}
	}
}
