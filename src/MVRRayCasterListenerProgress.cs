/*
 * Scales this object's x by the fraction of countdown remaining, e.g. 0.75 when 1.5 of 2 seconds
 * remain. The countdown comes from the nearest ancestor when unassigned.
 */
using UnityEngine;

using UnityEngine.UI;

public class MVRRayCasterListenerProgress : MonoBehaviour {

    public MVRRayCasterListenerCountdown Countdown;

    void Awake() {
        if (null == Countdown) {
            Countdown = UnityHierarchy.FindAncestorWithCoponent<MVRRayCasterListenerCountdown>(transform);
        }
    }

    void Update() {
        Vector3 pos = transform.localScale;        
        pos.x = 0 != Countdown.CountdownSet ? Countdown.Countdown / Countdown.CountdownSet : 0;        
        transform.localScale = pos;
    }
}
