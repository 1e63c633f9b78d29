// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad network. A load succeeds
// at once, but with NO_VIDEO_FILL=1 a rewarded-video request gets no video and no answer; Show
// prints what was shown and raises the ad's events.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;
		private bool cargado;
		private string unidad;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			unidad = adUnitId;
			cargado = Environment.GetEnvironmentVariable("NO_VIDEO_FILL") != "1";
			if (cargado) OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return cargado; }

		public void Show()
		{
			if (!cargado) return;
			cargado = false;
			Console.WriteLine("Ad: rewarded video shown (" + unidad + ")");
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 100 });
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InterstitialAd
	{
		private readonly string unidad;
		private bool cargado;

		public InterstitialAd(string adUnitId) { unidad = adUnitId; }
		public void LoadAd(AdRequest request) { cargado = true; }
		public bool IsLoaded() { return cargado; }

		public void Show()
		{
			if (!cargado) return;
			cargado = false;
			Console.WriteLine("Ad: interstitial shown (" + unidad + ")");
		}
	}
}
