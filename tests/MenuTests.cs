/*
 * Checks the main menu: first-run defaults against saved prefs, the per-frame UI refresh and the
 * ten-ammo play lock, saving the options, loading Scene1, the more-games link, resetting data and
 * the rewarded video that grants free ammo.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Theory]
	[InlineData(false, 100, 0.5f)]
	[InlineData(true, 50, 0.3f)]
	public void StartSetsFirstRunDataPlaysMusicAndOffersTheRewardedVideo(bool saved, int ammo, float volume)
	{
		// Saved prefs must win over the first-run defaults of 100 ammo and music volume 0.5.
		if (saved)
		{
			PlayerPrefs.SetInt("TotalAmmo", 50);
			PlayerPrefs.SetFloat("MusicVolume", 0.3f);
		}
		Run("frames 5");
		Assert.Equal(ammo, PlayerPrefs.GetInt("TotalAmmo"));
		Assert.Contains($"Audio: BackgroundMusic plays at volume {volume}\n", Output);
		Assert.True(One<MenuController>().FreeAmmoButton.activeSelf);
	}

	[Theory]
	[InlineData(9, false)]
	[InlineData(10, true)]
	public void EachFrameTheUiShowsTheSavedDataAndLocksPlayUnderTenAmmo(int ammo, bool playable)
	{
		Run("frames 1");
		// The prefs change after the first frame, so the second frame shows the menu reading them
		// each frame. With 9 ammo Play is locked and the no-ammo text shows. With 10, Play
		// unlocks.
		PlayerPrefs.SetInt("TotalAmmo", ammo);
		PlayerPrefs.SetInt("TotalPoints", 70);
		Run("frames 1");
		var menu = One<MenuController>();
		Assert.Equal((ammo.ToString(), "70", 0.5f), (menu.TotalAmmoText.text, menu.TotalPointsText.text, menu.MusicVolumeSlider.value));
		Assert.Equal(playable, menu.PlayButton.interactable);
		Assert.Equal(!playable, menu.NoAmmoText.gameObject.activeSelf);
	}

	[Fact]
	public void OptionsOpenAndSaveTheVolumes()
	{
		Run("frames 1", "click MenuController.ShowOptions");
		var menu = One<MenuController>();
		Assert.True(menu.OptionsPanel.gameObject.activeSelf && menu.DialogsBackground.gameObject.activeSelf);
		// After the sliders move, SaveOptions closes both panels and stores 0.8 and 0.2.
		Run("set MenuController.SFXVolumeSlider.value 0.8", "set MenuController.MusicVolumeSlider.value 0.2", "frames 2", "click MenuController.SaveOptions");
		Assert.False(menu.OptionsPanel.gameObject.activeSelf || menu.DialogsBackground.gameObject.activeSelf);
		Assert.Equal((0.8f, 0.2f), (PlayerPrefs.GetFloat("SFXVolume"), PlayerPrefs.GetFloat("MusicVolume")));
		Assert.Contains("Audio: ClickSound plays", Output);
	}

	[Fact]
	public void PlayLoadsScene1()
	{
		Run("frames 1", "click MenuController.PlayGame", "frames 1");
		Assert.Empty(Engine.Live<MenuController>());
		Assert.Single(Engine.Live<PlayerControl>());
	}

	[Fact]
	public void MoreGamesOpensItsUrl()
	{
		Run("frames 1", "set MenuController.MoreGamesButtonURL https://example.org/games", "click MenuController.OpenMoreGames");
		Assert.Contains("Open URL: https://example.org/games", Output);
	}

	[Fact]
	public void ResetDeletesAllDataButTheDefaultAmmo()
	{
		// SaveOptions writes the volume prefs first, so the reset has more than ammo to delete.
		// Only TotalAmmo = 40 survives, and the text shows it at once.
		Run("frames 1", "click MenuController.SaveOptions", "set MenuController.DefaultTotalAmmo 40", "click MenuController.ResetAllData");
		Assert.Equal(new[] { "TotalAmmo = 40" }, Engine.Prefs());
		Assert.Equal("40", One<MenuController>().TotalAmmoText.text);
	}

	[Fact]
	public void TheRewardedVideoGivesFreeAmmoOnceAfterTheMenuIsLeftAndEnteredAgain()
	{
		// The video is clicked twice after the menu is entered again, yet ammo goes from 100 only
		// to 150.
		Run("frames 5", "click MenuController.PlayGame", "frames 1", "load Menu", "frames 5", "click MenuController.ShowRewardedVideo", "click MenuController.ShowRewardedVideo");
		Assert.Equal("150", One<MenuController>().TotalAmmoText.text);
	}

	[Fact]
	public void AFailedLoadOffersNoFreeAmmo()
	{
		// The ad ID is set with no value, so the load fails. The free-ammo button stays hidden and
		// ammo keeps its default of 100.
		Run("set MenuController.AndroidRewardedAdID", "frames 5", "click MenuController.ShowRewardedVideo");
		Assert.False(One<MenuController>().FreeAmmoButton.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("TotalAmmo"));
	}
}
