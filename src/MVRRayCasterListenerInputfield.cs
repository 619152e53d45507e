/*
 * The gaze action points the virtual keyboard at this input field. Missing references are found in
 * the scene or on this object, and the field is made interactable only when AlwaysListen is set.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;

public class MVRRayCasterListenerInputfield : MVRRayCasterListenerActioner {

    public MVRVirtualKeyboard Keyboard;
    public MVRVirtualKeyboardInput InField; 

    protected override void DoAction() {
        Keyboard.SetListener(InField);
    }

    void Awake() {
        if (null == Keyboard) {
            Keyboard = FindObjectOfType<MVRVirtualKeyboard>();
        }
        if (null == InField) {
            InField = GetComponent<MVRVirtualKeyboardInput>();
        }
        InField.InField.interactable = InField.AlwaysListen;
    }

}
