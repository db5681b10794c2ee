/*
 * Flies one bird of a flock. Each physics step it steers toward a waypoint, blends its speed
 * toward a target and can turn away from obstacles found by raycasts. It also pitches the bird
 * model. When the bird reaches its waypoint, or takes too long to reach it, Wander picks a new
 * speed, damping and animation rate and then schedules a choice between soaring and flight, each
 * with a new waypoint. FlockController must be assigned before Start because every setting and the
 * shared step NewDelta come from it. BirdDied scores a bird once by its distance from the origin
 * and reports the score to the controller.
 */
using UnityEngine;

public class FlockChild : MonoBehaviour {

	[HideInInspector]
	public FlockController FlockController;

	[HideInInspector]
	public float Speed = 1.0f;

	public float SoundRandomChance = 0.01f;

	public GameObject BirdModel;
	public GameObject PointsText;

	public AudioClip[] birdSounds;
	public AudioClip BirdDiedSound;

	Vector3 wayPoint;

	float stuckCounter;
	float damping;
	bool soar;
	bool dead;
	int lerpCounter;

	float targetSpeed;

	float avoidValue;
	float avoidDistance;

	float soarTimer;

	Animator Animator;

	public void Start () {
		Animator = BirdModel.GetComponent<Animator>();

		// Wander schedules SetRandomMode, which sets the first waypoint, while the bird itself is
		// placed at a separate random point.
		Wander(0);
		
		transform.position = findWaypoint();
		
		InitAvoidanceValues();

		Speed = FlockController.MinBirdSpeed;

		FlockController.ActiveChildren++;

		// Starting one to two seconds after Start, this checks once per second whether to play a
		// call.
		InvokeRepeating("PlayRandomSound",Random.value + 1.0f,1.0f);
	}
	
	void FixedUpdate () {
		SoarTimeLimit();
		
		CheckForDistanceToWaypoint();
		
		RotationBasedOnWaypointOrAvoidance();
		
		LimitRotationOfModel();
	}
	
	void InitAvoidanceValues(){
		avoidValue = Random.Range(0.3f, 0.1f);
		if(FlockController.AvoidanceDistanceMax != FlockController.AvoidanceDistanceMin){
			avoidDistance = Random.Range(FlockController.AvoidanceDistanceMax, FlockController.AvoidanceDistanceMin);
		}else{
			avoidDistance = FlockController.AvoidanceDistanceMin;
		}
	}
	
	void SoarTimeLimit(){
		// A SoarMaxTime of zero or less lets the bird soar with no limit. Once the limit is
		// passed, the bird switches to Flight and the timer restarts.
		if(soar && FlockController.SoarMaxTime > 0){
			if(soarTimer > FlockController.SoarMaxTime){
				Flight();
				soarTimer = 0;
			}else{
				soarTimer += FlockController.NewDelta;
			}
		}
	}
	
	void CheckForDistanceToWaypoint(){
		// stuckCounter grows while the waypoint is missed and widens the arrival radius. With
		// WayPointDistance 2 and 3 seconds accumulated, any point within 5 units counts as
		// reached.
		if((transform.position - wayPoint).magnitude < FlockController.WayPointDistance + stuckCounter){
			Wander(0f);
			stuckCounter = 0;
		}else{
			stuckCounter += FlockController.NewDelta;
		}
	}
	
	void RotationBasedOnWaypointOrAvoidance(){
		Vector3 direction = wayPoint - transform.position;
		// A zero direction is skipped because LookRotation has no defined rotation for it.
		if(targetSpeed > -1 && direction != Vector3.zero){
			Quaternion targetRotation = Quaternion.LookRotation(direction);
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, FlockController.NewDelta * damping);
		}
		// lerpCounter restarts at zero in Wander, so the blend weight ramps up step by step. With
		// NewDelta 0.02, step 50 uses 50 * 0.02 * 0.05 = 0.05.
		Speed = Mathf.Lerp(Speed, targetSpeed, lerpCounter * FlockController.NewDelta * 0.05f);
		lerpCounter++;
		transform.position += transform.forward * Speed * FlockController.NewDelta;
		if(FlockController.BirdsAvoidance){
			Avoidance();
		}
	}
	
	void LimitRotationOfModel(){
		Quaternion childRotationTarget = BirdModel.transform.localRotation;
		
		Vector3 childRotation = childRotationTarget.eulerAngles;
		
		// This pitches the model toward the opposite of the body's local pitch, using the same
		// ramp with a 0.75 factor so it settles faster than speed.
		childRotation.x = Mathf.LerpAngle(BirdModel.transform.localEulerAngles.x,-transform.localEulerAngles.x,lerpCounter * FlockController.NewDelta * 0.75f);
		
		childRotationTarget.eulerAngles = childRotation;
		
		BirdModel.transform.localRotation = childRotationTarget;
	}
	
	void Avoidance(){
		
		Vector3 forward = transform.forward;
		
		Quaternion targetRotation = transform.rotation;
		Vector3 targetRotationAngle = transform.rotation.eulerAngles;
		
		Vector3 positionOfTarget = transform.position;
		
		// Two feelers point forward, tilted right and left by avoidValue. A hit on the right yaws
		// the bird left, and only otherwise is the left side tested.
		if(Physics.Raycast(transform.position, forward + transform.right * avoidValue, avoidDistance, FlockController.AvoidanceLayersMask)){
			targetRotationAngle.y -= FlockController.AvoidanceForce * FlockController.NewDelta * damping;
			targetRotation.eulerAngles = targetRotationAngle;
			transform.rotation = targetRotation;
		}else if(Physics.Raycast(transform.position, forward + transform.right * -avoidValue, avoidDistance, FlockController.AvoidanceLayersMask)){
			targetRotationAngle.y += FlockController.AvoidanceForce * FlockController.NewDelta * damping;
			targetRotation.eulerAngles = targetRotationAngle;
			transform.rotation = targetRotation;		
		}
		
		// Ground within avoidDistance below pitches the bird nose up and lifts it by 1% of
		// AvoidanceForce * NewDelta.
		if(FlockController.BirdAvoidDown && Physics.Raycast(transform.position, -Vector3.up, avoidDistance, FlockController.AvoidanceLayersMask)){
			targetRotationAngle.x -= FlockController.AvoidanceForce * FlockController.NewDelta * damping;
			targetRotation.eulerAngles = targetRotationAngle;
			transform.rotation = targetRotation;		
			
			positionOfTarget.y += (FlockController.AvoidanceForce * FlockController.NewDelta) * 0.01f;
			transform.position = positionOfTarget;
		}
	}
	
	public void Wander(float delay){

		damping = Random.Range(FlockController.MinDamping, FlockController.MaxDamping);
		
		targetSpeed = Random.Range(FlockController.MinBirdSpeed, FlockController.MaxBirdSpeed);

		// This maps targetSpeed to an animator speed from 1 to 1.5, rounded to one decimal. With
		// speeds 2 to 6 and a target of 5, anim is 1.375, which gives 1.4.
		float anim = 1+((targetSpeed - FlockController.MinBirdSpeed) / (FlockController.MaxBirdSpeed - FlockController.MinBirdSpeed)/2);
		Animator.speed = Mathf.Round(anim * 10f) / 10f;

		
		lerpCounter = 0;

		Invoke("SetRandomMode", delay);
	}
	
	void SetRandomMode(){
		// Pending SetRandomMode calls from earlier Wander calls are cancelled, so only one choice
		// is made.
		CancelInvoke("SetRandomMode");

		if(Random.value < FlockController.SoarProbability)
			Soar();
		else
			Flight();
	}

	void Flight(){
		Animator.SetTrigger("Flying");

		if(FlockController.OneWaypointForAll)
			wayPoint = FlockController.FlockWaypoint;
		else
			wayPoint = findWaypoint();

		soar = false;
	}

	void Soar(){
		Animator.SetTrigger("Soar");

		if(FlockController.OneWaypointForAll)
			wayPoint = FlockController.FlockWaypoint;
		else
			wayPoint = findWaypoint();

		soar = true;
	}
	
	Vector3 findWaypoint(){
		Vector3 wp = Vector3.zero;
		// The point is uniform inside a box of half-size FlockSize centred on PosBuffer.
		wp.x = Random.Range(-FlockController.FlockSize.x, FlockController.FlockSize.x) + FlockController.PosBuffer.x;
		wp.z = Random.Range(-FlockController.FlockSize.z, FlockController.FlockSize.z) + FlockController.PosBuffer.z;
		wp.y = Random.Range(-FlockController.FlockSize.y, FlockController.FlockSize.y) + FlockController.PosBuffer.y;
		return wp;
	}

	public void BirdDied(){
		// A dead bird keeps its collider while it falls, so a later hit must not score it again.
		if(dead)
			return;
		dead = true;

		Animator.SetTrigger("Died");

		if(BirdDiedSound)
			AudioSource.PlayClipAtPoint(BirdDiedSound, transform.position / 6.0f, PlayerPrefs.GetFloat("SFXVolume", 1f));

		// Calculate how far from Origin (0,0,0) Bird Died
		float dist = (transform.position - Vector3.zero).sqrMagnitude / 1000;
		// dist is the squared distance divided by 1000. A bird dying 120 units out gives 14400 /
		// 1000, which rounds to 14 and scores 20 points. Within about 102 units it scores 10
		// points, and beyond about 140 units it scores 30.
		int hr = Mathf.RoundToInt(dist);

		int pointValue = 0;
		if(hr <= 10)
			pointValue = 10;
		else if(hr > 10 && hr < 20)
			pointValue = 20;
		else
			pointValue = 30;

		// Send score to Master Flock Controller
		FlockController.BirdDied(pointValue);

		// Spawn PointsText prefab
		GameObject points = Instantiate(PointsText, transform.position, Quaternion.LookRotation(Vector3.RotateTowards(transform.position, Vector3.zero, 0.0f, 0.0f)));
		// The PointsText prefab must carry a PointsText component.
		points.GetComponent<PointsText>().text = "+ "+pointValue;

		// Add fake gravity
		GetComponent<Rigidbody>().AddForceAtPosition(Vector3.down * 3000f, transform.position);

		// Destroy this bird gameobject after some delay
		if(gameObject)
			Destroy(gameObject, 5.0f);
	}

	public void PlayRandomSound(){
		// Each tick plays a random clip with probability SoundRandomChance, at the saved SFXVolume
		// (default 1) and at the bird's position scaled by one sixth.
		if(birdSounds.Length > 0 && SoundRandomChance > Random.value){
			AudioSource.PlayClipAtPoint(birdSounds[Random.Range(0,birdSounds.Length)],transform.position / 6.0f, PlayerPrefs.GetFloat("SFXVolume", 1f));
		}
	}
}
