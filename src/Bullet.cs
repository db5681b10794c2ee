using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Bullet : MonoBehaviour {
	public LayerMask interactionLayer = ~0; // Set raycast interactionLayer to all layers by default
	public GameObject ParticleHit; // Impact particles to instantiate an impact
	private bool hited;					
	private Rigidbody rigidBody; 		
									
	void Start () {
		rigidBody = GetComponent<Rigidbody>();			
		// Cast once on spawn so a target in range is hit before the first Update.
		RayShoot();
		// The bullet lives at most one second, hit or not.
		Destroy(gameObject, 1.0f);						
	}

	void Update () {
		if (!hited)										
			RayShoot();										// each frame we check if the ray hit something
		else
			Destroy(gameObject);							// else we destroy the gameobject
	}

	void RayShoot () {
		RaycastHit hitInfo;
		if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hitInfo, 25.0f, interactionLayer)) {

			// If the object hit by the ray has a Collider
			if (hitInfo.collider)
			{
				GameObject e = Instantiate(ParticleHit, hitInfo.point, hitInfo.transform.rotation);
				e.transform.rotation = Quaternion.FromToRotation(e.transform.up, transform.forward) * e.transform.rotation;
				Destroy(e, 5.0f);

				// Every collider on interactionLayer must sit under a FlockChild. Otherwise index
				// 0 of the empty array throws.
				hitInfo.collider.transform.GetComponentsInParent<FlockChild>() [0].BirdDied();

				// Update destroys the bullet next frame, so one bullet kills at most one bird.
				hited = true;
			}
		}
	}
}
