/*
 * Drives the ad flow through the game host and reads back the Heyzap state and log it leaves. The
 * tests cover setup at start, the free-game interstitial, Escape closing an open ad before it can
 * quit, the banner shown again, and the enforced gap between interstitials.
 */
using System.Text.RegularExpressions;
using Heyzap;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
	[Fact]
	public void StartGivesConsentStartsHeyzapAndShowsTheBanner()
	{
		Run("frames 1");
		Assert.Same(One<AdNetworks>(), AdNetworks.instance);
		Assert.True(HeyzapAds.GdprConsent);
		Assert.Equal(HeyzapAds.FLAG_NO_OPTIONS, HeyzapAds.Flags);
		Assert.Equal("bottom", HZBannerAd.Position);
	}

	[Fact]
	public void EscapeClosesTheOpenAdElseQuits()
	{
		// The first Escape only closes the interstitial opened by the free-game click, so the game
		// must not quit yet.
		Run("frames 1", "click AdNetworks.FreeGameClick", "key Escape", "frames 1");
		Assert.Contains("Free Game Btn Click\nHeyzap: interstitial shown\nHeyzap: interstitial closed", Output);
		Assert.False(Engine.quit);
		Run("key Escape", "frames 1");
		Assert.Contains("Application Quit", Output);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ShowBannerAdsShowsTheBannerAgain()
	{
		Run("frames 1", "click AdNetworks.ShowBannerAds");
		Assert.Equal(2, Regex.Matches(Output, "banner at the bottom").Count);
	}

	// The only test that asks TimerAd, whose last allowed time outlives a start.
	[Fact]
	public void InterstitialsShowThirtySecondsApart()
	{
		Run("frames 2", "click AdNetworks.ShowInterstitial", "key Escape", "frames 1", "click AdNetworks.ShowInterstitial");
		Assert.Contains("Showing int Ads\nHeyzap: interstitial shown\nHeyzap: interstitial closed\nNot In Time Wait !!!", Output);
		Assert.False(HZInterstitialAd.Showing);
		// 1860 frames are 31 seconds at 60 a second, past the gap, so the same click now opens an
		// interstitial.
		Run("frames 1860", "click AdNetworks.ShowInterstitial");
		Assert.True(HZInterstitialAd.Showing);
	}
}
