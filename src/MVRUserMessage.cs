using UnityEngine;

public class MVRUserMessage : UserMessage {
	public Color infoColor = Color.white;
	public Color errorColor = new Color(1.0f, 0.3f, 0.3f);

	public void ShowInfo(string text) {
		SetColor(infoColor);
		ShowMessage(text, -1f);
	}

	public void ShowError(string text, float time) {
		SetColor(errorColor);
		ShowMessage(text, time);
	}

	// log: the error also goes to the log.
	public void ShowError(string text, float time, bool log) {
		if (log)
			Debug.LogError(text);
		ShowError(text, time);
	}

	void SetColor(Color color) {
		if (guiText != null)
			guiText.color = color;
	}
}
