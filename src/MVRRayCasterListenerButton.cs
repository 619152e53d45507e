using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;

public class MVRRayCasterListenerButton : MVRRayCasterListenerActioner {

    public Button BtnButton;

    void Awake() {
        if (null == BtnButton) {
            BtnButton = GetComponent<Button>();
        }
    }

    protected override void DoAction() {
        BtnButton.onClick.Invoke();
    }

}
