/*
 * Spawns a school of fish from a prefab and steers them each frame with boid-style rules. Start
 * builds the waypoint list from the path's child transforms, instantiates and registers the fish,
 * then ReInit scatters them. Every Update first runs PathMove, which advances a virtual traveller
 * along the looping path to pick the current goal point. UpdateFlock then gathers separation,
 * alignment, cohesion, obstacle and goal forces per fish and turns them into pitch, yaw, roll,
 * speed and a new position. Forces, distances and neighbour counts are rebuilt from scratch every
 * frame.
 */
using UnityEngine;

public class FishShoal : MonoBehaviour {

	public SpacePartition spacePartition;

	public Transform [] obstacles;

	public string shoalTag = "";
	public float radius = 1.0F;
	public float speed = 2.0F;
	public float separationScale = 0.5F;
	public float alignmentScale = 0.5F;
	public float cohesionScale = 1.0F;
	public float migratoryScale = 0.5F;
	public float obstacleScale = 1.0F;
	public float normalSpeed = 0.03F;
	public float angleTweak = 0.02F;
	public float pitchToSpeedRatio = 0.02F;
	public float damping = 0.1F;
	public float influenceRadius = 10.0F;
	public float fishSize = 1.0F;
	public int fishNum = 8;

	private float panicRefTime;
	
	private bool obstacle = true;
	private bool separation = true;
	private bool alignment = true;
	private bool cohesion = true;
	private bool migratory = true;

	/// <summary>
	/// Symmetric matrix of pairwise fish distances, refilled at the start of every UpdateFlock and
	/// read when gathering neighbour forces.
	/// </summary>
	private float[,] afDist;

	public Transform path;

	/// <summary>
	/// Per index, the waypoint position and the length of the segment ending at it; pathDist is the
	/// current segment's length and currentDist the distance covered on it.
	/// </summary>
	private Vector3[] vPathPoints;
	private float[] fPathPoints;
	private int numPoints;
	private float pathDist;
	private float currentDist;

	private int curPathPoint;

	private Vector3 epsilonPathPoint;
	private Vector3 pathDir;

	private Vector3 goal;

	public GameObject fishType;

	/// <summary>
	/// dir is the unit heading, copied from the transform's forward after each turn, and dyaw is a
	/// smoothed yaw rate in radians per frame; the force fields, numNeighbors and panicSpeed are
	/// reset and re-accumulated in every UpdateFlock.
	/// </summary>
	private struct TFish {
		public GameObject instance;
		public Vector3 dir;
		public float speed;
		public float panicSpeed;
		public float dyaw;
		public Vector3 separationForce;
		public Vector3 alignmentForce;
		public Vector3 cohesionForce;
		public Vector3 migratoryForce;
		public Vector3 obstacleForce;
		public int numNeighbors;
	}

	TFish[] fish;

	// Use this for initialization
	void Start () {
		// GetComponentsInChildren also returns the path object itself first, so entry 0 is skipped
		// and the waypoints are entries 1 onward.
		Transform [] pathTransforms = path.GetComponentsInChildren<Transform>();

		numPoints = pathTransforms.Length - 1;
		vPathPoints = new Vector3[numPoints];
		fPathPoints = new float[numPoints];

		for (int i = 0; i < numPoints; i++) {
			vPathPoints[i] = pathTransforms[i+1].position;
			// fPathPoints[i] is the segment length from point i-1 to point i; point 0's comes from the last point.
			fPathPoints[i] = Vector3.Distance(pathTransforms[i == 0 ? numPoints : i].position, pathTransforms[i+1].position);
		}

		fish = new TFish[fishNum];

		for(int i = 0; i < fishNum; i++) {
			fish[i].instance = Instantiate(fishType, transform.position, transform.rotation);

			fish[i].instance.layer = 8;
			fish[i].instance.GetComponent<Renderer>().receiveShadows = false;
			fish[i].instance.GetComponent<Renderer>().castShadows = false;

			fish[i].instance.transform.localScale = new Vector3(fishSize, fishSize, fishSize);
			fish[i].instance.transform.parent = transform;
			fish[i].instance.tag = "Animal";
			if (shoalTag == "")
				fish[i].instance.name = fishType.name;
			else
				fish[i].instance.name = "Shoal-" + shoalTag;

			SphereCollider sc = fish[i].instance.AddComponent<SphereCollider>();
			sc.radius = 2;

			Animal animal = fish[i].instance.AddComponent<Animal>();
			animal.minDistance = 20;

			// AddTargetable disables the new sphere collider until a photo raycast and needs
			// ScoutingMode's list to have been created in its Awake already.
			ScoutingMode.AddTargetable (fish[i].instance);
		}

		panicRefTime = 0;

		afDist = new float[fishNum, fishNum];

		// ReInit runs last because it needs both the fish instances and the waypoints filled in
		// above.
		ReInit();
	}
	
	void ReInit() {
		for(int i = 0; i < fishNum; i++) {
			// Offsets are relative to the shoal: x spans 0 to half the radius, y and z span the
			// full plus or minus radius.
			fish[i].instance.transform.position = new Vector3(
				radius * Random.Range(0.0F, 0.5F),
				radius * Random.Range(-1.0F, 1.0F),
				radius * Random.Range(-1.0F, 1.0F)
				);
			fish[i].instance.transform.position += transform.position;
			
			fish[i].dir = new Vector3(
				Random.Range(-1.0F, 1.0F),
				Random.Range(-1.0F, 1.0F),
				Random.Range(-1.0F, 1.0F)
				);
			fish[i].dir.Normalize();
			
			fish[i].speed = 0.0F;
			fish[i].dyaw = 0.0F;
		}

		// Path travel restarts on the first segment, so the first goal switch comes after
		// fPathPoints[0] distance units.
		goal = vPathPoints[0];

		currentDist = 0.0F;
		curPathPoint = 0;
		pathDist = fPathPoints[0];
	}
	
	// Update is called once per frame
	void Update () {

		// PathMove runs first so the flock steers toward this frame's goal.
		PathMove();
		UpdateFlock();
		panicRefTime -= Time.deltaTime;
		
		if (panicRefTime<0)
			panicRefTime = 0;
	}

	/// <summary>
	/// Works in three passes: distances and resets, then accumulation with per-fish normalisation,
	/// then steering and movement.
	/// </summary>
	void UpdateFlock () {
		for(int i = 0; i < fishNum; i++) {
			for(int j = i+1; j < fishNum; j++) {
				Vector3 diff = fish[i].instance.transform.position - fish[j].instance.transform.position;
				float dist = diff.magnitude;
				afDist[i,j] = afDist[j,i] = dist;
			}
			afDist[i,i] = 0.0F;

			fish[i].separationForce = new Vector3(0.0F, 0.0F, 0.0F);
			fish[i].alignmentForce = new Vector3(0.0F, 0.0F, 0.0F);
			fish[i].cohesionForce = new Vector3(0.0F, 0.0F, 0.0F);
			fish[i].migratoryForce = new Vector3(0.0F, 0.0F, 0.0F);
			fish[i].obstacleForce = new Vector3(0.0F, 0.0F, 0.0F);
			fish[i].numNeighbors = 0;
			fish[i].panicSpeed = 0.0F;
		}

		// Each pair is visited once and adds to both fish. By the time fish i is finalised below,
		// pairs with lower indices were added in earlier iterations and pairs with higher indices
		// just now, so its sums are complete.
		for(int i = 0; i < fishNum; i++) {
			for(int j = i+1; j < fishNum; j++) {
				Vector3 diff = fish[i].instance.transform.position - fish[j].instance.transform.position;
				float dist = afDist[i,j];
				if (dist < influenceRadius) {
					// diff/(dist*dist) points away from the neighbour with length 1/dist, so a
					// neighbour 2 units away pushes with strength 0.5; alignment weights headings
					// by 1/dist and cohesion sums raw positions for averaging.
					fish[i].separationForce += diff / (dist*dist);
					fish[j].separationForce -= diff / (dist*dist);
					fish[i].alignmentForce += fish[j].dir / dist;
					fish[j].alignmentForce += fish[i].dir / dist;
					fish[i].cohesionForce += fish[j].instance.transform.position;
					fish[j].cohesionForce += fish[i].instance.transform.position;
					fish[i].numNeighbors++;
					fish[j].numNeighbors++;
				}
			}

			Vector3 distVector;
			float dist2;
			float obstacleSize;
			bool smallSize;
			float panicForce;
			for (int i2 = 0; i2 < obstacles.Length; i2++) {
				distVector = fish[i].instance.transform.position - obstacles[i2].transform.position;
				smallSize = false;
				// Obstacle radius comes from its x scale: under 5 it is treated as 5 and marked
				// small, otherwise half the scale; dist2 is then the gap to that surface.
				obstacleSize = obstacles[i2].transform.localScale.x;
				if (obstacleSize<5)
				{
					smallSize = true;
					obstacleSize = 5;
				} else 
				{
					obstacleSize/= 2;
				}
				dist2 = distVector.magnitude - obstacleSize;
				// The push is the raw offset from the obstacle centre, not normalised. Only small
				// obstacles add panic: influenceRadius 10 and dist2 4 give 0.6, and inside the
				// surface dist2 is negative so panic exceeds 1.
				if (dist2 < influenceRadius) {
					fish[i].obstacleForce += distVector;
					if (smallSize)
					{
						panicForce = (influenceRadius-dist2)/influenceRadius;
						fish[i].panicSpeed += panicForce;
					}
				}
			}


			// The average neighbour position becomes a unit vector pointing toward it, or zero
			// when the fish sits exactly on the average.
			if (fish[i].numNeighbors != 0) {
				fish[i].cohesionForce /= fish[i].numNeighbors;
				Vector3 diff = fish[i].cohesionForce - fish[i].instance.transform.position;
				float dist = diff.magnitude;
				
				if (dist > 0) {
					fish[i].cohesionForce = diff / dist;
				} else {
					fish[i].cohesionForce = new Vector3(0.0F, 0.0F, 0.0F);
				}
			}
			
			// The weighted mean heading is normalised, the fish's own heading is subtracted, and
			// the result is divided again by the pre-normalisation length, so a shorter mean
			// heading gives a larger correction.
			if (fish[i].numNeighbors != 0) {
				fish[i].alignmentForce /= fish[i].numNeighbors;
				float dist = fish[i].alignmentForce.magnitude;
				if (dist > 0) {
					fish[i].alignmentForce /= dist;
					Vector3 diff = fish[i].alignmentForce - fish[i].dir;
					fish[i].alignmentForce = diff / dist;
				}
			}

			fish[i].migratoryForce = goal - fish[i].instance.transform.position;
			float distDiff = fish[i].migratoryForce.magnitude;

			if (distDiff > float.Epsilon) {
				fish[i].migratoryForce /= distDiff;
			} else {
				fish[i].migratoryForce /= float.Epsilon;
			}
		}

		for(int i = 0; i < fishNum; i++) {
			Vector3 diff = new Vector3(0.0F, 0.0F, 0.0F);

			if (obstacle)
				diff += fish[i].obstacleForce * obstacleScale;
			if (separation)
				diff += fish[i].separationForce * separationScale;
			if (alignment)
				diff += fish[i].alignmentForce * alignmentScale;
			if (cohesion)
				diff += fish[i].cohesionForce * cohesionScale;
			if (migratory)
				diff += fish[i].migratoryForce * migratoryScale;

			// The combined force is capped at length 1 but may be shorter.
			float diffdist = diff.magnitude;
			if (diffdist > 1.0F) {
				diff /= diffdist;
			}

			// Pitch is mapped to -180..180, then to radians with flipped sign; later scaled by
			// -Rad2Deg back to degrees.
			Vector3 ii_rot = fish[i].instance.transform.eulerAngles;
			if (ii_rot.x > 180) {
				ii_rot.x -= 360;
			}

			ii_rot *= -Mathf.Deg2Rad;

			// Net upward force raises the flipped pitch by angleTweak per frame up to 0.8 rad,
			// downward force lowers it to at most -0.4 rad; within 0.01 either way it decays by
			// damping, so 0.1 keeps a tenth each frame.
			if (diff.y > 0.01F) {
				ii_rot.x += angleTweak;
				if (ii_rot.x > 0.8F) {
					ii_rot.x = 0.8F;
				}
			} else if (diff.y < -0.01F) {
				ii_rot.x -= angleTweak;
				if (ii_rot.x < -0.4F) {
					ii_rot.x = -0.4F;
				}
			} else {
				ii_rot.x *= damping;
			}

			// A positive flipped pitch lowers speed and a negative one raises it; speed then
			// relaxes 1% per frame toward normalSpeed (0.03 with speed 0.05 gives 0.0498) and is
			// clamped between half and five times normalSpeed.
			fish[i].speed -= ii_rot.x * pitchToSpeedRatio;
			fish[i].speed = (fish[i].speed - normalSpeed) * 0.99F + normalSpeed;

			if (fish[i].speed < normalSpeed/2.0F) {
				fish[i].speed = normalSpeed/2.0F;
			} 
			if (fish[i].speed > normalSpeed*5.0F) {
				fish[i].speed = normalSpeed*5.0F;
			}

			// Steering is flattened to the horizontal while dir keeps its y. A dot above 0.7 adds
			// a small speed bonus and is reduced by 0.7 before the turn rate is computed.
			Vector3 diff_norm = diff;
			diff_norm.y = 0;
			Vector3 ii_dir = fish[i].dir;
			if (diff_norm.magnitude > 0) {
				diff_norm.Normalize();
			}
			float align_angle = Vector3.Dot(diff_norm, ii_dir);
			
			if (align_angle > 0.70F) {
				align_angle -= 0.70F;
				fish[i].speed += align_angle * 0.005F;
			} 

			diff_norm = Vector3.Cross(diff_norm, ii_dir);
			// The turn target grows as alignment worsens: dot -1 gives 0.07 rad, dot 0 gives
			// 0.035. The cross product's y sign picks the side, and dyaw moves 5% toward the
			// target each frame, otherwise losing a quarter.
			align_angle = (1.0F - align_angle) / 2.0F * 0.07F;

			if (diff_norm.y > 0.05F) {
				fish[i].dyaw = (fish[i].dyaw * 19 + align_angle)*0.05F;
			} else if (diff_norm.y < -0.05F)  {
				fish[i].dyaw = (fish[i].dyaw * 19 - align_angle)*0.05F;			
			} else {
				fish[i].dyaw *= 0.75F;
			}

			// Panic multiplies the turn, and roll is nonzero only while panicking, replacing the
			// old roll. Scaling by -Rad2Deg undoes the earlier sign flip and unit change for all
			// three angles.
			ii_rot.y += fish[i].dyaw * (1 + fish[i].panicSpeed) ;

			ii_rot.z = -fish[i].dyaw * 20 * (fish[i].panicSpeed*2);

			ii_rot *= -Mathf.Rad2Deg;
			fish[i].instance.transform.eulerAngles = ii_rot;

			fish[i].dir = fish[i].instance.transform.forward;

			Vector3 ii_pos = fish[i].instance.transform.position;


			// Distance per second is 75 times speed plus a tenth of panic; y is clamped so fish
			// never rise above -0.5.
			ii_pos += fish[i].dir * (fish[i].speed + 0.1F * fish[i].panicSpeed)
				* 75 * Time.deltaTime;
			if (ii_pos.y > -0.5F) {
				ii_pos.y = -0.5F;
			}

			fish[i].instance.transform.position = ii_pos;
		}
	}

	/// <summary>
	/// With fewer than three waypoints the goal stays on the first. Otherwise a virtual point moves
	/// speed units per second, and once it covers the current segment the goal advances, wrapping
	/// to 0; speed 2 on a 10-unit segment switches after 5 seconds. At most one segment is advanced
	/// per frame, with the excess carried over.
	/// </summary>
	void PathMove()
	{
		if (numPoints < 3)
		{
			goal = vPathPoints[0];
			return;
		}
		// Circular path
		currentDist += speed * Time.deltaTime;
		float curT = currentDist/pathDist;
		
		// At the end of the curPathPoint, advance the currentDist
		if (curT >= 1f)
		{
			currentDist -= pathDist;
			curPathPoint++;
			if (curPathPoint >= numPoints)
				curPathPoint = 0; // circuit
			pathDist = fPathPoints[curPathPoint];
			curT = currentDist/pathDist;
		}
		
		goal = vPathPoints[curPathPoint];
	}
}
