// Stand-in for the Heyzap ads SDK, not the SDK: it records the consent and the start, and prints the banner and the
// interstitials that it shows and closes.
using System;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 1;
		public static bool GdprConsent;
		public static string PublisherId;
		public static int Flags;
		public static void SetGdprConsent(bool consent) => GdprConsent = consent;
		public static void Start(string publisherId, int flags) => (PublisherId, Flags) = (publisherId, flags);
		/// <summary>The back key: true when it closed an open interstitial.</summary>
		public static bool OnBackPressed()
		{
			if (!HZInterstitialAd.Showing) return false;
			HZInterstitialAd.Showing = false;
			Console.WriteLine("Heyzap: interstitial closed");
			return true;
		}
	}

	public class HZBannerShowOptions { public string Position; }

	public static class HZBannerAd
	{
		public static string Position;
		public static void ShowWithOptions(HZBannerShowOptions options) => Console.WriteLine($"Heyzap: banner at the {Position = options.Position}");
	}

	public static class HZInterstitialAd
	{
		public static bool Showing;
		public static void Show()
		{
			Showing = true;
			Console.WriteLine("Heyzap: interstitial shown");
		}
	}
}
