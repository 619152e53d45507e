/*
 * Runs DoAction when the gaze countdown reaches zero, or when any key is pressed while gazed. With
 * AutoRepeat the countdown restarts after each action; without it, gaze is cleared and the
 * countdown zeroed until the ray leaves and enters again.
 */
using UnityEngine;

using UnityEngine.UI;

public abstract class MVRRayCasterListenerActioner : MVRRayCasterListenerCountdown {

    public bool AutoRepeat;

    bool _gazed;

    public override void OnRaycastEnter() {
        base.OnRaycastEnter();
        _gazed = true;
    }

    public override void OnRaycastExit() {
        base.OnRaycastExit();
        _gazed = false;
    }

    protected abstract void DoAction();

    void Start() {        
        OnCountdownEvented += (countdown) => { 
            if (0.0f >= countdown.Countdown) { 
                Action(); 
            }
        };
    }

    protected override void Update() {
        base.Update();
        if (Input.anyKeyDown && _gazed) {
            Action();
        }
    }

    void Action() {
        DoAction();
        if (AutoRepeat) {
            StartCountdown();
        }
        else {
            _gazed = false;
            Countdown = 0f;
        }
    }

}
