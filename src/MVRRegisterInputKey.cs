/*
 * Reads the activation key as the sibling InputField's text, trimmed of surrounding whitespace.
 */
using UnityEngine;
using UnityEngine.UI;

public class MVRRegisterInputKey : MonoBehaviour {
	public string Key {
		get { return GetComponent<InputField>().text.Trim(); }
	}
}
