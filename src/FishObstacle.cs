/*
 * Holds a single public radius value for an obstacle object.
 */
using UnityEngine;

public class FishObstacle : MonoBehaviour {

	public float radius;

}
