/*
 * Shows or hides ActiverTarget according to premium status, following MVRRegister's change event
 * and applying the current value at Start. A null target, or one that is this component's own
 * object, is rejected in Awake, which turns every later step into a no-op.
 */
using UnityEngine;

public class MVRPremiumActiver : MonoBehaviour {

	public GameObject ActiverTarget;
	public bool ActiveWhenPremiumIs;

	private void Awake() {
		if (null == ActiverTarget) {
			Debug.LogError("ActiverTarget cannot be null");
		}
		else if (gameObject == ActiverTarget) {
			Debug.LogError("ActiverTarget cannot be its gameObject container");
			ActiverTarget = null;
		}
	}

	void Start() {
		if (null != ActiverTarget) {
			MVRRegister.Instance.OnRegisterPremiumChanged += OnRegisterPremiumChanged;
			OnRegisterPremiumChanged(MVRRegister.IsPremium);
		}
	}

    void OnDestroy() {
        if (null != ActiverTarget) {
            MVRRegister.Instance.OnRegisterPremiumChanged -= OnRegisterPremiumChanged;
        }
    }

	void OnRegisterPremiumChanged(bool value) {
		if (null != ActiverTarget) {
			// Active when the status equals ActiveWhenPremiumIs; e.g. with false, the target shows
			// only for non-premium users.
			ActiverTarget.SetActive(value == ActiveWhenPremiumIs);
		}
	}

}
