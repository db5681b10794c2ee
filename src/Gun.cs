/*
 * Fires bullets and runs a reload cycle driven by the Animator's base-layer state. Update caches
 * that state each frame and, once the Shoot state is playing with no shots left, sets the Reload
 * trigger. Shoot fires only from Idle while gunLoaded is true, spawning and pushing a bullet,
 * stunning the player and using one shot. ShellThrow ejects a shell and then refills the shots and
 * sets gunLoaded again.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class Gun : MonoBehaviour {

    private PlayerControl PlayerScript;

    // GUI: Gun Components
    [Tooltip("Bullet prefeb")]
    public GameObject BulletPrefab;
    [Tooltip("Shell prefeb")]
    public GameObject ShellPrefab;
    [Tooltip("Transform where bullet will spawn. End of gun barrel.")]
    public Transform BulletSpawnPosition;
    [Tooltip("Transform where shell comes out when charging gun.")]
    public Transform ShellSpawnPosition;

    // GUI: Gun Settings
    private Animator Animator;
    private AnimatorStateInfo AnimatorState;
    [Tooltip("Number of shoots before reload")]
    public int Ammo = 1;
    [Tooltip("The force with which the bullets will be thrown")]
    public int BulletForce = 25000;
    
    // GUI: Sounds
    [Tooltip("Shooting sound")]
    public AudioClip ShootSound;
    [Tooltip("Gun reload sound")]
    public AudioClip ReloadSound;

    [Tooltip("Objects in these layers will be affected by bullet.")]
    public LayerMask BulletInteractionLayer = -1;

    // Script variables
    [HideInInspector]
    public bool gunLoaded = true;
    /// <summary>
    /// Shots left before a reload; Start and ShellThrow refill it from Ammo, and Shoot decrements
    /// it.
    /// </summary>
    private int ammo = 1;

    // start
	void Start () {
        // Start needs a parent that holds PlayerControl, because Shoot and Reload call into it.
        PlayerScript = transform.parent.GetComponent<PlayerControl>();
        Animator = GetComponent<Animator>();

        ammo = Ammo;
	}


    // update
    void Update()
    {
        // Shoot reads this cached state, so it sees the state from the latest Update.
        AnimatorState = Animator.GetCurrentAnimatorStateInfo(0);

        // With Ammo 2, the second shot leaves ammo at 0, and this trigger is set on every frame
        // while the Shoot state plays.
        if (AnimatorState.IsName("Base Layer.Shoot") && ammo <= 0) // reloading if no ammo
        {
            Animator.SetTrigger("Reload");
        }
    }

    // shooting
    public void Shoot()
    {
        // Shots only start from Idle, so a press during the Shoot or reload states does nothing.
        if (AnimatorState.IsName("Base Layer.Idle") && gunLoaded) // dont shoot if no ammo or reloading
        {
            if (ammo > 0) // shoot
            {
                Animator.SetTrigger("Shoot");
                if (ShootSound != null)
                {
                    AudioSource.PlayClipAtPoint(ShootSound, transform.position, PlayerPrefs.GetFloat("SFXVolume",1.0f));
                }

                if (BulletPrefab != null && BulletSpawnPosition != null) // we need this or no shoot
                {
                    // spawning bullet
                    GameObject bullet = Instantiate(BulletPrefab, BulletSpawnPosition.position, BulletSpawnPosition.rotation);

                    // Stor interaction laeyrMask in bullet
                    bullet.GetComponent<Bullet>().interactionLayer = BulletInteractionLayer;

                    // The bullet prefab needs a Rigidbody and a Bullet component, or these calls
                    // fail.
                    bullet.GetComponent<Rigidbody>().AddForce(BulletSpawnPosition.forward * BulletForce);
                }
                PlayerScript.Stun();

                ammo--;
            }
            else // no ammo
            {
                // Only ShellThrow sets gunLoaded back to true.
                gunLoaded = false; // reload
            }
        }
    }

    // start reloading, zoom player to see shell spawn bettern and play sound
    public void Reload()
    {
        if (PlayerScript.activeCamera != 0)
        {
            PlayerScript.Zoom();
        }
        if (ReloadSound != null)
        {
            AudioSource.PlayClipAtPoint(ReloadSound, transform.position, PlayerPrefs.GetFloat("SFXVolume", 1.0f));
        }
    }

    // called by reload animation to spawn shell
    private void ShellThrow()
    {
        if (ShellPrefab != null && ShellSpawnPosition != null)
        {
            GameObject shell = Instantiate(ShellPrefab, ShellSpawnPosition.position, ShellSpawnPosition.rotation);

            // Pushes the shell along its own right axis.
            shell.GetComponent<Rigidbody>().AddRelativeForce(Vector3.right * 100);

            Destroy(shell, 1.0f);
        }

        // enable shooting again
        gunLoaded = true;
        // Refilling here ends the reload cycle and lets Shoot fire again.
        ammo = Ammo;
    }
}
