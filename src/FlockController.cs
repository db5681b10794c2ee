using UnityEngine;

/// <summary>
/// Spawns BirdsAmount birds on Start and keeps the zone centre, the shared waypoint and a per-frame
/// delta for them to read.
/// </summary>
public class FlockController : MonoBehaviour {

    // GUI: Bird settings
    [Header("Bird Settings")]
    [Tooltip("Assign bird prefab with FlockChild script attached")]
    public FlockChild BirdPrefab;
    [Tooltip("One random waypoint for all birds. Will cause a flying flock movemet")]
    public bool OneWaypointForAll = false;
    [Tooltip("Birds will avoid collisions with bottom objects from AvoidanceLayersMask")]
    public bool BirdAvoidDown = false;

    // Script variables
    [HideInInspector]
    public Vector3 FlockWaypoint;

    // GUI: Player Settings
    [Header("Player/Game Controller Script")]
    [Tooltip("(Player) GameObject with script that manipulate with rest of game (GUI, gme data...)")]
    public PlayerControl PlayerScript = null;

    // Pool variables
    [HideInInspector]
    public Vector3 PosBuffer; // space conrtoller resets on birds, but we need him to be in our position
    [HideInInspector]
    public float NewDelta;
    [HideInInspector]
    public float ActiveChildren;

    // GUI: Flock Settings
    [Header("Flock Settings")]
    [Tooltip("Total birds in flock")]
    public int BirdsAmount = 10; // quantity of birds
    [Tooltip("Flock Cube bounds within which will flying birds")]
    public Vector3 FlockSize = new Vector3(100, 30, 50); // flock size, rectanglular

    //GUI: Birds Movement Settings
    [Header("Birds Movement Settings")]
    [Tooltip("Min/Max Speed of birds. Birds will flying with random speed between min&max")]
    public float MinBirdSpeed = 5.0f;
    public float MaxBirdSpeed = 7.0f;
    [Tooltip("How often a bird will soar.")]
    public float SoarProbability = 0.123f;
    [Tooltip("Max time of a soar fly. To prevent bird to soaring too long time")]
    public float SoarMaxTime = 2.0f;
    [Tooltip("How suddenly will rotate a bird, lower number = smooth / slow rotation(if this get stuck in a loop, increase this value)")]
    public float MinDamping = 0.1f;
    public float MaxDamping = 0.5f;
    [Tooltip("How close a bird can get to waypoint before changing its direction")]
    public float WayPointDistance = 1.0f;
    [Tooltip("Flock waypoint will change position every \"FlockWaypointTimer\" secounds")]
    public float FlockWaypointTimer = 10.0f;
    [Tooltip("Start position of FlockWaypoint")]
    public Vector3 StartWaypoint = Vector3.zero;

    // GUI: Bird Colliders Avoidance Settings
    [Header("Bird Colliders Avoidance Settings")]
    [Tooltip("Birds will avoid collisions with other objects from AvoidanceLayersMask")]
    public bool BirdsAvoidance = true;
    [Tooltip("How much a bird will react to avoid collision with left/right objects")]
    public int AvoidanceForce = 200;
    [Tooltip("Minimum distance to check for collision. A bird will check around objects for a distance between min&max.")]
    public float AvoidanceDistanceMin = 2;
    [Tooltip("Maximum distance to check for collision. A bird will check around objects for a distance between min&max.")]
    public float AvoidanceDistanceMax = 4;
    [Tooltip("Objects with collider in these layers will affect birds movement")]
    public LayerMask AvoidanceLayersMask = -1;

    // start
    public void Start()
    {
        // Captured once at start so the zone stays put even if this object moves later.
        PosBuffer = transform.position;

        if (PlayerScript) // set total ammo for flocking pool
        {
            // The pool size follows the birds indicator's maxValue, so BirdsAmount set in the
            // Inspector is ignored whenever PlayerScript is assigned.
            BirdsAmount = (int)PlayerScript.BirdsIndicator.maxValue;
        }

        // add birds
        AddChild(BirdsAmount);

        // flock waypoint
        if (OneWaypointForAll)
        {
            FlockWaypoint = StartWaypoint;
            // First move comes after FlockWaypointTimer seconds, then every FlockWaypointTimer
            // seconds; until then all birds share StartWaypoint.
            InvokeRepeating("SetFlockWaypoint", FlockWaypointTimer, FlockWaypointTimer);
        }
    }

    // calculating fixed delta
    void FixedUpdate()
    {
        // NewDelta is only refreshed while ActiveChildren is above zero; otherwise it keeps its
        // last value.
        if (ActiveChildren > 0)
        {
            // Time.deltaTime read inside FixedUpdate returns the fixed timestep.
            NewDelta = Time.deltaTime;
        }
    }

    // Randomize new position for the flock waypoint.
    private void SetFlockWaypoint()
    {
        var tempPos = Vector3.zero;
        // Each axis spans plus or minus the half-size around the zone centre, e.g. FlockSize.x 100
        // gives x from -100 to 100 around PosBuffer.x.
        tempPos.x = Random.Range(-FlockSize.x, FlockSize.x) + PosBuffer.x;
        tempPos.z = Random.Range(-FlockSize.z, FlockSize.z) + PosBuffer.z;
        tempPos.y = Random.Range(-FlockSize.y, FlockSize.y) + PosBuffer.y;
        FlockWaypoint = tempPos;
        for (int x = 0; x < this.transform.childCount; x++)
        {
            // Only birds parented under this transform get a new wander delay, from 0 to 2
            // seconds.
            this.transform.GetChild(x).GetComponent<FlockChild>().Wander((Random.value * 2.0f)); // With flock waypoint, birds should flying without stop
        }
    }

    // Add child to pool
    private void AddChild(int amount)
    {
        // Each clone is parented under this controller, so SetFlockWaypoint reaches it, and handed
        // this controller; AddChild itself does not change ActiveChildren.
        for (int i = amount - 1; i >= 0; i--)
        {
            FlockChild clone = Instantiate(BirdPrefab);
            clone.transform.SetParent(transform);
            clone.FlockController = this;
        }
    }

    // Register bird death
    public void BirdDied(int points)
    {
        // Decrements even when already zero; PlayerScript must be assigned here or this throws.
        ActiveChildren--;
        PlayerScript.BirdDied(points);
    }

    // draw zone in editor
    public void OnDrawGizmos()
    {
        if (!Application.isPlaying) // sync position if in edit mode
        {
            // Edit mode only, so moving the object in the editor drags the zone gizmo with it
            // while play mode shows the captured centre.
            if (PosBuffer != transform.position)
            {
                PosBuffer = transform.position;
            }
        }

        // draw flock cube zone
        Gizmos.color = Color.cyan;
        // FlockSize holds half-extents, so the drawn box is twice as large on each axis.
        Gizmos.DrawWireCube(PosBuffer, new Vector3(FlockSize.x * 2, FlockSize.y * 2, FlockSize.z * 2));

        if (OneWaypointForAll)
        {
            // draw flock waypoint
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(FlockWaypoint, new Vector3(1, 1, 1));
        }
    }
}
