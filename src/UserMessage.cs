using UnityEngine;

// Muestra un texto en su GUIText (o TextMesh) durante unos segundos.
public class UserMessage : MonoBehaviour {
	protected GUIText guiText;
	protected TextMesh textMesh;

	protected virtual void Awake () {
		guiText = GetComponent<GUIText>();
		textMesh = GetComponent<TextMesh>();
		Hide();
	}

	// A time of zero or less keeps the text until the next message or Hide.
	public void ShowMessage(string text, float seconds) {
		CancelInvoke("Hide");
		if (guiText != null) {
			guiText.text = text;
			guiText.enabled = true;
		}
		if (textMesh != null)
			textMesh.text = text;
		if (seconds > 0)
			Invoke("Hide", seconds);
	}

	public void Hide() {
		CancelInvoke("Hide");
		if (guiText != null)
			guiText.enabled = false;
		if (textMesh != null)
			textMesh.text = "";
	}
}
