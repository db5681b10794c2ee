using UnityEngine;

/// <summary>
/// Says whether an interstitial may show now: at least 30 seconds of game time apart.
/// </summary>
public class TimerAd
{
    // Kept across instances, since AdNetworks makes a new TimerAd on every call.
    private static float lastAdTime = float.NegativeInfinity;

    public bool showAd()
    {
        if (Time.time - lastAdTime < 30.0f)
        {
            return false;
        }

        lastAdTime = Time.time;
        return true;
    }
}
