using UnityEngine;
using UnityEngine.UI;

// Teclado por mirada: cada tecla es un botón hijo que añade su nombre al campo que escucha; "Del" borra.
public class MVRVirtualKeyboard : MonoBehaviour {
	private MVRVirtualKeyboardInput listener;

	void Start () {
		foreach (UnityEngine.UI.Button key in GetComponentsInChildren<UnityEngine.UI.Button>(true)) {
			string keyName = key.name;
			key.onClick.AddListener(() => Type(keyName));
		}
	}

	public void SetListener(MVRVirtualKeyboardInput input) {
		listener = input;
	}

	void Type(string key) {
		if (listener == null)
			return;
		InputField field = listener.InField;
		if (key == "Del") {
			if (field.text.Length > 0)
				field.text = field.text.Substring(0, field.text.Length - 1);
		} else {
			field.text += key;
		}
	}
}
