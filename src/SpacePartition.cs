/*
 * Declares an empty component with no fields or messages.
 */
using UnityEngine;

public class SpacePartition : MonoBehaviour {
}
