using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player: its normal and zoomed views, the recoil and ammo of each shot, and the tally of the
/// birds shot. The gun is its direct child.
/// </summary>
public class PlayerControl : MonoBehaviour {

    [Tooltip("Value counts the birds shot; maxValue is the number of birds in the round")]
    public Slider BirdsIndicator;
    [Tooltip("Normal view (0) and zoomed view (1)")]
    public GameObject[] Cameras;

    [HideInInspector]
    public int activeCamera = 0;

    // switch to the other view (also what the zoom button calls)
    public void Zoom()
    {
        Cameras[activeCamera].SetActive(false);
        activeCamera = 1 - activeCamera;
        Cameras[activeCamera].SetActive(true);
    }

    // recoil of a shot that fires: the view kicks up three degrees, and the shot is spent from the saved ammo
    public void Stun()
    {
        transform.rotation = transform.rotation * Quaternion.Euler(-3.0f, 0, 0);
        PlayerPrefs.SetInt("TotalAmmo", PlayerPrefs.GetInt("TotalAmmo", 0) - 1);
    }

    // a bird was shot: its points go to the saved total, and the indicator counts it
    public void BirdDied(int points)
    {
        PlayerPrefs.SetInt("TotalPoints", PlayerPrefs.GetInt("TotalPoints", 0) + points);
        BirdsIndicator.value++;
    }
}
