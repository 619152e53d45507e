/*
 * Gaze trigger for the parent RatateCube: Start caches that component, and OnGazeTrigger gives it
 * this object's panel and finish button and calls Begin, but only while the cube renderer is
 * enabled.
 */
using UnityEngine;

public class ClickGaze : MonoBehaviour, IGvrGazeResponder {

    public RatateCube rot;
    public Transform panel;
    /// <summary>
    /// The button on finish.
    /// </summary>
    public GameObject buttonOnfinish;

    // Use this for initialization
    void Start () {
        rot = transform.parent.GetComponent<RatateCube>();
	}

    public void OnGazeEnter()
    {
    }

    public void OnGazeExit()
    {
    }

    public void OnGazeTrigger()
    {
        if (rot.cube.enabled)
        {
            rot.buttonOnFinish = buttonOnfinish;
            rot.panelaux = panel;
            rot.Begin();
        }
    }
}
