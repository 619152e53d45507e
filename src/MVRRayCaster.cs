/*
 * Casts a ray each frame from the main camera along its forward direction and tracks which
 * MVRRayCasterListener sits on the nearest collider. Changing GazingAt calls exit on the old
 * listener and enter on the new one, then raises OnMVRRayCasterListenerGazed with both. Instance
 * holds the last caster woken, so other components can subscribe to it.
 */
using UnityEngine;

using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MVRRayCaster : MonoBehaviour {

    public delegate void OnMVRRayCasterListenerGaze(MVRRayCaster caster, MVRRayCasterListener gazingAt, MVRRayCasterListener gazingBefore);


    public OnMVRRayCasterListenerGaze OnMVRRayCasterListenerGazed;



    MVRRayCasterListener _gazingAt;

    public static MVRRayCaster Instance {
        get;
        private set;
    }

    public MVRRayCasterListener GazingAt {
        get {
            return _gazingAt;
        }
        // Exit runs before enter, so one listener's state ends before the next begins; assigning
        // the current listener again does nothing.
        set {
            if (value != _gazingAt) {
                MVRRayCasterListener prev = _gazingAt;
                if (null != _gazingAt) {
                    _gazingAt.OnRaycastExit();
                }
                _gazingAt = value;
                if (null != _gazingAt) {
                    _gazingAt.OnRaycastEnter();
                }
                if (OnMVRRayCasterListenerGazed != null && value != prev) {
                    OnMVRRayCasterListenerGazed(this, _gazingAt, prev);
                }
            }
        }
    }

    void Awake() {
        Instance = this;
    }

    void Update() {
        RaycastHit[] hits = Physics.RaycastAll(new Ray(Camera.main.transform.position, Camera.main.transform.forward));        

        bool isListened = false;
        if (0 < hits.Length) {
            // RaycastAll does not return hits sorted, so they are ordered by distance; only the
            // nearest counts, so a listener behind another collider is not gazed at.
            Array.Sort(hits, (r1, r2) => { return r1.distance.CompareTo(r2.distance); });
            MVRRayCasterListener hit = hits[0].collider.gameObject.GetComponent<MVRRayCasterListener>();
            if (null != hit) {
                isListened = true;
                if (GazingAt != hit) {
                    GazingAt = hit;
                }
            }
        }

        // Both no hit and a nearest hit without a listener clear the gaze.
        if (!isListened) {
            GazingAt = null;
        }
    }

}
