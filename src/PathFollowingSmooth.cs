/*
 * Moves the object around the waypoints under path, turning toward the current one with a slerp
 * while always moving along its own forward axis. Within maxProximity, curPoint steps by direction
 * and, if loop is set, wraps at either end, optionally teleporting there. While a priority point
 * is set, it takes over steering and stops waypoint progress.
 */
using UnityEngine;

public class PathFollowingSmooth : MonoBehaviour {

	public Transform path;

	public bool loop = true;
	public bool loopRestart = false;
	public float maxProximity = 2.0f;
	public float maxSpeed = 10.0f;
	public float speed = 1.0f;
	public float rotationFactor = 4.0f;
	public int direction = 1;

	protected Vector3[] pathPoints;

	public bool startOnAwake = true;
	public int startPoint;

	public float animationSpeed = 1.0f;
	public float animationStartTime = 0.0f;

	protected float t = 0;
	protected Quaternion sr;

	private float[] distances;

	public int curPoint = -1;

	private Vector3 priorityPoint;
	private bool hasPriorityPoint = false;

	// Use this for initialization
	protected virtual void Start () {

		if (path == null)
			return;

		if (GetComponent<Animation>() != null) {
			GetComponent<Animation>()["Take 001"].time = animationStartTime;
			GetComponent<Animation>()["Take 001"].speed = animationSpeed;
		}

		hasPriorityPoint = false;
	
		// A curPoint already set to 0 or more is kept; only the default -1 takes startPoint.
		if (curPoint < 0)
			curPoint = startPoint;
		sr = transform.rotation;
		
		Transform[] pathTransforms = path.GetComponentsInChildren<Transform>();
		pathPoints = new Vector3[pathTransforms.Length - 1];
		distances = new float[pathTransforms.Length - 1];

		int i = 0;
		// Iterating a Transform visits its direct children in order. distances holds each segment
		// length, and its last entry closes the loop back to the first point.
		foreach (Transform pathTransform in path)
		{
			pathPoints[i] = pathTransform.position;
			if (i > 0)
				distances[i-1] = (pathPoints[i] - pathPoints[i-1]).magnitude;
			i++;
		}

		distances[distances.Length - 1] = (pathPoints[0] - pathPoints[pathPoints.Length - 1]).magnitude;

		// With startOnAwake off the component disables itself after setup, so it moves only once
		// re-enabled.
		if (startOnAwake == false)
			this.enabled = false;
	}

	void MoveTick (Vector3 targetPos, float rotFactor) {
		
		//Calculamos la rotación del tiburón
		Quaternion targetRotation = Quaternion.LookRotation(targetPos - transform.position, Vector3.up);
		// Rotation eases in by Time.deltaTime*speed/rotFactor per frame: speed 1 and rotFactor 4
		// over a 1/60 s frame give about 0.004. Halving rotFactor for the priority point doubles
		// that.
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * speed / rotFactor);
		
		//Calculamos la posición del tiburon
		transform.position += transform.forward * Time.deltaTime * speed;
	}

	bool MoveToTarget (Vector3 targetPos) {

		if (hasPriorityPoint) {
			MoveTick(priorityPoint, rotationFactor / 2.0F);
			return false;
		}

		MoveTick(targetPos, rotationFactor);

		if (Vector3.Distance(transform.position, targetPos) > maxProximity)
			return false;
		else
			return true;
	}

	public void SetPriorityPoint (Vector3 point) {
		priorityPoint = point;
		hasPriorityPoint = true;
	}

	public void UnsetPriorityPoint () {
		hasPriorityPoint = false;
	}

	public Vector3[] GetPathPoints () {
		return pathPoints;
	}
	
	// Update is called once per frame
	protected virtual void Update () {

		// Without looping, curPoint runs past the end or below 0, and from then on the object is
		// no longer moved here.
		if (pathPoints == null || curPoint >= pathPoints.Length)
			return;
		if (curPoint < 0)
			return;

		bool nextStep = MoveToTarget(pathPoints[curPoint]);

		if (nextStep)
			curPoint += direction;

		if (loop) {
			if (direction > 0) {
				if (curPoint >= pathPoints.Length) {
					curPoint = 0;
					if (loopRestart)
						transform.position = pathPoints[curPoint];
				}
			} else {
				if (curPoint < 0) {
					curPoint = pathPoints.Length - 1;
					if (loopRestart)
						transform.position = pathPoints[curPoint];
				}
			}
		}

	}
}
