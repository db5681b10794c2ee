// The two scenes of the build, made in code with what the scene files hold: Menu, the first, and Scene1.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The birds' layer: each bird is put on it, and the gun's mask is built from it as 1 &lt;&lt;
	/// 8 = 256.
	/// </summary>
	public const int BirdsLayer = 8;

	public static void Menu()
	{
		var menu = Make<MenuController>("MenuController");
		// Made inactive, so the panels and the free-ammo button stay out of Engine.Live and get no
		// Start or Update until they are set active.
		menu.OptionsPanel = Make("OptionsPanel", active: false).AddComponent<RectTransform>();
		menu.DialogsBackground = Make("DialogsBackground", active: false).AddComponent<RectTransform>();
		menu.PlayButton = Make<Button>("PlayButton");
		menu.FreeAmmoButton = Make("FreeAmmoButton", active: false);
		menu.MusicVolumeSlider = Make<Slider>("MusicVolumeSlider");
		menu.SFXVolumeSlider = Make<Slider>("SFXVolumeSlider");
		menu.TotalPointsText = Make<Text>("TotalPointsText");
		menu.TotalAmmoText = Make<Text>("TotalAmmoText");
		menu.NoAmmoText = Make<Text>("NoAmmoText");
		menu.ClickSound = Make<AudioSource>("ClickSound");
		menu.BackgroundMusic = Make<AudioSource>("BackgroundMusic");
		menu.AndroidRewardedAdID = "menu-rewarded-video";
		Make<AdNetworks>("AdNetworks");
		// The menu's flock has no player script.
		Flock(null).OneWaypointForAll = true;
	}

	public static void Scene1()
	{
		var player = Make<PlayerControl>("Player");
		player.BirdsIndicator = Make<Slider>("BirdsIndicator");
		player.BirdsIndicator.maxValue = 10;
		// View 0 starts active and view 1 inactive, which matches PlayerControl.Zoom starting from
		// activeCamera 0.
		player.Cameras = new[] { Make("NormalView", player.transform), Make("ZoomView", player.transform, false) };

		var gun = Make<Gun>("Gun", player.transform);
		// The Shoot trigger leads from Idle, and Reload leads only from Shoot; Shoot returns to
		// Idle after 0.3 s and Reload after 1.5 s, and during Reload the gun's scripts get Reload
		// at 0.2 s and ShellThrow at 1.0 s.
		gun.gameObject.AddComponent<Animator>().controller = new AnimatorController
		{
			Entry = "Idle",
			Transitions = [("Idle", "Shoot", "Shoot"), ("Shoot", "Reload", "Reload")],
			Timed = [("Shoot", 0.3f, "Idle"), ("Reload", 1.5f, "Idle")],
			Events = [("Reload", 0.2f, "Reload"), ("Reload", 1.0f, "ShellThrow")],
		};
		gun.BulletSpawnPosition = Make("BulletSpawnPosition", gun.transform).transform;
		gun.BulletSpawnPosition.localPosition = new Vector3(0, 0, 1);
		gun.ShellSpawnPosition = Make("ShellSpawnPosition", gun.transform).transform;
		gun.ShellSpawnPosition.localPosition = new Vector3(0.1f, 0, 0.4f);
		var bullet = Make<Bullet>("Bullet");
		bullet.gameObject.AddComponent<Rigidbody>();
		// Prefab takes the object out of the scene, so it is only copied by Instantiate; the
		// bullet keeps its reference to the particles prefab.
		bullet.ParticleHit = Engine.Prefab(Make("ImpactParticles"));
		gun.BulletPrefab = Engine.Prefab(bullet.gameObject);
		gun.ShellPrefab = Engine.Prefab(Make<Rigidbody>("Shell").gameObject);
		gun.ShootSound = Clip("Shoot");
		gun.ReloadSound = Clip("Reload");
		gun.BulletInteractionLayer = 1 << BirdsLayer;

		Flock(player);
	}

	static FlockController Flock(PlayerControl player)
	{
		var flock = Make<FlockController>("FlockController");
		flock.transform.position = new Vector3(0, 20, 100);
		flock.PlayerScript = player;

		var bird = Make<FlockChild>("Bird");
		bird.gameObject.layer = BirdsLayer;
		bird.gameObject.AddComponent<Rigidbody>();
		// Raycasts test only SphereColliders, so this radius of 2 is the bird's target size.
		bird.gameObject.AddComponent<SphereCollider>().radius = 2;
		bird.BirdModel = Make("BirdModel", bird.transform);
		bird.BirdModel.AddComponent<Animator>().controller = new AnimatorController
		{
			Entry = "Flying",
			Transitions = [(null, "Flying", "Flying"), (null, "Soar", "Soar"), (null, "Died", "Died")],
		};
		bird.PointsText = Engine.Prefab(Make<PointsText>("PointsText").gameObject);
		bird.birdSounds = new[] { Clip("BirdSound1"), Clip("BirdSound2") };
		bird.BirdDiedSound = Clip("BirdDied");
		flock.BirdPrefab = bird;
		// This runs after BirdModel is parented, so the recursive Prefab takes the model out of
		// the scene too; FlockController keeps the bird as its template.
		Engine.Prefab(bird.gameObject);
		return flock;
	}

	static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name);
		// Parents without moving, so the child's local position stays at zero and it starts at its
		// parent's position.
		go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	static T Make<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

	static AudioClip Clip(string name) => new AudioClip { name = name };
}
