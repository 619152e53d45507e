/*
 * Fills an image as the gazed listener's countdown runs, from empty to full as the remaining time
 * falls. It learns the current listener through MVRRayCaster's gaze event, so the caster's
 * Instance must exist before this Start runs.
 */
using UnityEngine;

using UnityEngine.UI;

public class MVRRayCasterListenerProgressCircular : MonoBehaviour {

    public Image ImgImage;    

    MVRRayCasterListenerCountdown _countdown;    

    void Awake() {
        if (null == ImgImage) { 
            ImgImage = GetComponent<Image>();
        }
    }

    void Start() {        
        SetCountdown(1f);
		MVRRayCaster.Instance.OnMVRRayCasterListenerGazed += OnMVRRayCasterListenerGazed;
    }
    
    void OnDestroy() {
		MVRRayCaster.Instance.OnMVRRayCasterListenerGazed -= OnMVRRayCasterListenerGazed;        
    }

    void Update() {
        if (null != _countdown) {
            var rt = 0 < _countdown.CountdownSet ? _countdown.Countdown / _countdown.CountdownSet : 0;
            SetCountdown(rt);
        }
    }

	private void OnMVRRayCasterListenerGazed(MVRRayCaster caster, MVRRayCasterListener gazingAt, MVRRayCasterListener gazinBefore) {
		_countdown = gazingAt as MVRRayCasterListenerCountdown;
		// A listener without a countdown, or no listener at all, resets the fill to empty.
		if (null == _countdown) {
			SetCountdown(1f);
		}
	}

    private void SetCountdown(float countdown = 1f) {
		// Input is the remaining fraction; e.g. 0.25 left gives a fill of 0.75, and the default 1
		// empties the image.
		ImgImage.fillAmount = 1.0f - countdown;
    }

}
