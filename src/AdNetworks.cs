/*
 * Starts the Heyzap ad SDK on Start, with GDPR consent set and a banner shown at the bottom, and
 * stores itself in the static instance field. On Escape, the SDK's back handling runs before the
 * app quits. Interstitials can be shown at once or only after a TimerAd check.
 */
using UnityEngine;
using Heyzap;
using UnityEngine.UI;

public class AdNetworks : MonoBehaviour
{
    public string androidAppStoreUrl;
    public static AdNetworks instance;
    public TimerAd timerAd;
    public bool isAdv;

    void Start()
    {
        instance = this;
        HeyzapAds.SetGdprConsent(true);
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = "bottom" });
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // When OnBackPressed returns true, the press counts as handled and the app stays open.
            if (HeyzapAds.OnBackPressed())
            {
                return;
            }

            Debug.Log("Application Quit");
            Application.Quit();
        }
    }

    public void ShowBannerAds()
    {
        HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = "bottom" });
    }

    public void FreeGameClick()
    {
        Debug.Log("Free Game Btn Click");
        HZInterstitialAd.Show();
    }

    public void ShowInterstitial()
    {
        // A fresh TimerAd is built on every call, and the result of showAd decides whether the
        // interstitial appears.
        timerAd = new TimerAd();
        isAdv = timerAd.showAd();

        if (isAdv)
        {
            Debug.Log("Showing int Ads");
            HZInterstitialAd.Show();
        }
        else
        {
            Debug.Log("Not In Time Wait !!!");
        }
    }
}
