// Stand-in for the Google Mobile Ads SDK's rewarded video, not the SDK: a load's outcome arrives on a later frame, as
// the SDK's callbacks do (loaded, or failed for an empty ad unit id); Show plays a loaded video and rewards once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder { public AdRequest Build() => new AdRequest(); }
	}

	public class Reward : EventArgs { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class RewardBasedVideoAd
	{
		internal static RewardBasedVideoAd instance;
		public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;
		bool loaded;

		public void LoadAd(AdRequest request, string adUnitId) => Engine.nextFrame.Add(() =>
		{
			loaded = !string.IsNullOrEmpty(adUnitId);
			if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
			else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
		});

		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Console.WriteLine("Google Mobile Ads: rewarded video played");
			OnAdRewarded?.Invoke(this, new Reward());
		}
	}
}
