using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using GoogleMobileAds.Api; // This using statement is necessary in all files where you will use classes from the Google Mobileads Unity plugin

public class MenuController : MonoBehaviour {

    public RectTransform OptionsPanel;
    public RectTransform DialogsBackground;

    public Button PlayButton;
    public GameObject FreeAmmoButton;

    [Header("Options Controllers")]
    public Slider MusicVolumeSlider;
    public Slider SFXVolumeSlider;

    [Header("UI Components")]
    public Text TotalPointsText;
    public Text TotalAmmoText;
    public Text NoAmmoText;

    [Header("Menu Audio Clips")]
    public AudioSource ClickSound;
    public AudioSource BackgroundMusic;

    private RewardBasedVideoAd rewardBasedVideo;

    public string MoreGamesButtonURL = "Your URL Here";

    // GUI: General
    [Space]
    public int DefaultTotalAmmo = 100;

    // GUI: Admob Settings
    [Space]
    [Header("Rewarded Ads IDs")]
    public string AndroidRewardedAdID = string.Empty;
    public string IosRewardedAdID = string.Empty;

    [Space]
    public int RewardAmmoAmount = 50;

    // start
    void Start()
    {
        // first run data setup
        if (!PlayerPrefs.HasKey("TotalAmmo"))
        {
            PlayerPrefs.SetInt("TotalAmmo", DefaultTotalAmmo);
            PlayerPrefs.Save();
        }

        // music volume
        BackgroundMusic.volume = PlayerPrefs.GetFloat("MusicVolume", 0.5f);
        BackgroundMusic.Play();

        // setup ad
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        string adUnitId = AndroidRewardedAdID;
#if UNITY_IOS
        adUnitId = IosRewardedAdID;
#endif
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adUnitId);

        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded; // handle ad loaded event
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad; // handle ad failed to load
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded; // handle ads reward
    }

    // the ad outlives the menu: detach its handlers when the menu is left
    void OnDestroy()
    {
        RewardBasedVideoAd.Instance.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        RewardBasedVideoAd.Instance.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
    }

    // update
    void Update()
    {
        UpdateUI();
    }

    // update UI components
    private void UpdateUI()
    {
        // Options Menu: the sliders show the saved volumes, but not while the panel is open to set them
        if (!OptionsPanel.gameObject.activeSelf)
        {
            MusicVolumeSlider.value = PlayerPrefs.GetFloat("MusicVolume", 0.5f);
            SFXVolumeSlider.value = PlayerPrefs.GetFloat("SFXVolume", 0.5f);
        }

        // Main Menu
        TotalPointsText.text = PlayerPrefs.GetInt("TotalPoints", 0).ToString();
        TotalAmmoText.text = PlayerPrefs.GetInt("TotalAmmo", 0).ToString();
        if (PlayerPrefs.GetInt("TotalAmmo", DefaultTotalAmmo) < 10)
        {
            PlayButton.interactable = false;
            NoAmmoText.gameObject.SetActive(true);
        }
        else
        {
            NoAmmoText.gameObject.SetActive(false);
            PlayButton.interactable = true;
        }
    }
    
    // start new game
    public void PlayGame()
    {
        ClickSound.Play();
        SceneManager.LoadScene("Scene1");
    }
    
    // show Options panel
    public void ShowOptions()
    {
        ClickSound.Play();
        DialogsBackground.gameObject.SetActive(true);
        OptionsPanel.gameObject.SetActive(true);
    }

    // save settings from Options panel
    public void SaveOptions()
    {
        ClickSound.Play();
        DialogsBackground.gameObject.SetActive(false);
        OptionsPanel.gameObject.SetActive(false);
        PlayerPrefs.SetFloat("MusicVolume", MusicVolumeSlider.value);
        PlayerPrefs.SetFloat("SFXVolume", SFXVolumeSlider.value);
    }

    // open "more games" url
    public void OpenMoreGames()
    {
        ClickSound.Play();
        Application.OpenURL(MoreGamesButtonURL);
    }

    // reset all game settings and data
    public void ResetAllData()
    {
        // Reset data
        ClickSound.Play();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("TotalAmmo", DefaultTotalAmmo);

        // Update UI
        UpdateUI();
    }

    // show rewarded ad
    public void ShowRewardedVideo()
    {
        ClickSound.Play();
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    // release reward after successful ad view
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        PlayerPrefs.SetInt("TotalAmmo", (PlayerPrefs.GetInt("TotalAmmo", 0) + RewardAmmoAmount));
        UpdateUI();
    }

    // show ad view button when ad loaded
    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        FreeAmmoButton.SetActive(true);
    }

    // listener
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }
}
