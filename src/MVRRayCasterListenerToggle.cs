/*
 * The gaze action flips the Toggle's state; the Toggle is taken from this object when not
 * assigned.
 */
using UnityEngine;

using UnityEngine.UI;

public class MVRRayCasterListenerToggle : MVRRayCasterListenerActioner {

    public Toggle TogToggle;

    void Awake() {
        if (null == TogToggle) {
            TogToggle = GetComponent<Toggle>();
        }
    }

    protected override void DoAction() {
        TogToggle.isOn = !TogToggle.isOn;
    }

}
