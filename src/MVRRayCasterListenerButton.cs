/*
 * Gaze-driven button: the gaze action invokes the UI Button's onClick, and the Button is taken
 * from this object when unassigned.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;

public class MVRRayCasterListenerButton : MVRRayCasterListenerActioner {

    public UnityEngine.UI.Button BtnButton;

    void Awake() {
        if (null == BtnButton) {
            BtnButton = GetComponent<UnityEngine.UI.Button>();
        }
    }

    protected override void DoAction() {
        BtnButton.onClick.Invoke();
    }

}
