/*
 * Checks shooting in Scene1, entered through the menu's Play button: bullet spawn, ammo and
 * recoil, the rule that only an idle gun fires, reloading through animation events, zoom switching
 * and scoring a shot bird by distance. Every test starts from the constructor's frames, so the
 * player, gun and flock exist before the first command.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GunTests : GameTest
{
	// Scene1 through the Play button, with the menu's first-run ammo.
	public GunTests() => Run("frames 1", "click MenuController.PlayGame", "frames 2");

	[Fact]
	public void AShotFiresABulletAlongTheMuzzleSpendsAmmoAndKicksTheView()
	{
		PlayerPrefs.SetFloat("SFXVolume", 0.4f);
		Run("aim 0 0 -100", "click Gun.Shoot");
		var bullet = One<Bullet>();
		// Aimed from the origin at (0, 0, -100), the bullet appears one unit down the muzzle. It
		// may interact only with the birds layer.
		Assert.True(bullet.transform.position == new Vector3(0, 0, -1));
		Assert.Equal(1 << Scenes.BirdsLayer, (int)bullet.interactionLayer);
		Assert.Contains("Audio: Shoot at (0.00, 0.00, 0.00), volume 0.4", Output);
		Assert.Equal(99, PlayerPrefs.GetInt("TotalAmmo"));
		// The kick pitches the view to 357 degrees, three degrees up, while it still faces 180.
		Assert.True(One<PlayerControl>().transform.localEulerAngles == new Vector3(357, 180, 0));
		Run("frames 3");
		Assert.InRange(bullet.GetComponent<Rigidbody>().velocity.z, -500.1f, -499.9f);
		Run("frames 62"); // it hit nothing: gone after 1 s, and no points
		Assert.False(bullet);
		Assert.Equal(0, PlayerPrefs.GetInt("TotalPoints"));
	}

	[Fact]
	public void OutsideIdleNothingFiresAndWithNoAmmoInIdleTheGunIsUnloaded()
	{
		// The second click comes three frames after the first, while the gun is not idle, so only
		// one bullet exists.
		Run("aim 0 1000 0", "click Gun.Shoot", "frames 3", "click Gun.Shoot");
		Assert.Single(Engine.Live<Bullet>());
		// With Ammo at 0 and 120 frames to settle back to idle, a click leaves the gun unloaded
		// and TotalAmmo stays at 99.
		Run("set Gun.Ammo 0", "frames 120", "click Gun.Shoot");
		Assert.False(One<Gun>().gunLoaded);
		Assert.Equal(99, PlayerPrefs.GetInt("TotalAmmo"));
	}

	[Fact]
	public void AnEmptyGunReloadsThroughTheAnimationEventsAndShootsAgain()
	{
		Run("aim 0 1000 0", "click Gun.Shoot", "frames 70");
		Assert.Contains("Audio: Reload", Output);
		// The ejected shell is the only Rigidbody named Shell, and it must be gone before the next
		// shot.
		var shell = Engine.Live<Rigidbody>().Single(body => body.name == "Shell");
		Run("frames 60", "click Gun.Shoot");
		Assert.False(shell);
		// 98 shows that the shot after the reload spent a second round.
		Assert.Equal(98, PlayerPrefs.GetInt("TotalAmmo"));
	}

	[Fact]
	public void ZoomSwitchesTheViewsAndAReloadZoomsOut()
	{
		var player = One<PlayerControl>();
		Run("click PlayerControl.Zoom");
		// Zoom sets camera index 1 and shows only the second camera. The reload later puts both
		// back.
		Assert.Equal((1, false, true), (player.activeCamera, player.Cameras[0].activeSelf, player.Cameras[1].activeSelf));
		Run("aim 0 1000 0", "click Gun.Shoot", "frames 30");
		Assert.Equal((0, true, false), (player.activeCamera, player.Cameras[0].activeSelf, player.Cameras[1].activeSelf));
	}

	[Theory]
	[InlineData(60, 10)]
	[InlineData(120, 20)]
	[InlineData(170, 30)]
	public void AShotBirdDiesForPointsByItsDistance(float distance, int points)
	{
		var bird = One<FlockChild>();
		// Ranges of 60, 120 and 170 units score 10, 20 and 30 points.
		Engine.Live<FlockChild>().Skip(1).ToList().ForEach(other => other.gameObject.SetActive(false)); // nothing else in the line of fire
		var at = new Vector3(0, 20, distance);
		(bird.transform.position, bird.transform.rotation) = (at, Quaternion.LookRotation(at)); // flying on along the shot
		Run($"aim 0 20 {distance}", "click Gun.Shoot", "frames 30");
		Assert.True(bird.BirdModel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Died"));
		Assert.Contains("Audio: BirdDied", Output);
		Assert.Equal("+ " + points, One<PointsText>().text);
		// One kill saves the points, sets the indicator to 1 and leaves 9 of the 10 birds active.
		Assert.Equal((points, 1f, 9f), (PlayerPrefs.GetInt("TotalPoints"), One<PlayerControl>().BirdsIndicator.value, One<FlockController>().ActiveChildren));
		Assert.Empty(Engine.Live<Bullet>());
		Assert.Single(Engine.Live<Transform>(), t => t.name == "ImpactParticles");
		Assert.True(bird.GetComponent<Rigidbody>().velocity.y < -50);
		Run("frames 120"); // reloaded; the falling bird is put back in the line of fire and shot again
		(bird.transform.position, bird.GetComponent<Rigidbody>().velocity) = (at, Vector3.zero);
		Run($"aim 0 20 {distance}", "click Gun.Shoot", "frames 30");
		Assert.Equal((points, 1f, 9f), (PlayerPrefs.GetInt("TotalPoints"), One<PlayerControl>().BirdsIndicator.value, One<FlockController>().ActiveChildren));
		Assert.Empty(Engine.Live<Bullet>());
		Run("frames 300");
		// 300 frames later both the bird and its impact particles are destroyed.
		Assert.False(bird);
		Assert.DoesNotContain(Engine.Live<Transform>(), t => t.name == "ImpactParticles");
	}
}
