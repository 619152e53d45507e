using UnityEngine;

public class MVRUserMessage : UserMessage {
	public void ShowInfo(string text) {
		ShowMessage(text, -1f);
	}

	public void ShowError(string text, float time) {
		ShowMessage(text, time);
	}

	// log: the error also goes to the log.
	public void ShowError(string text, float time, bool log) {
		if (log)
			Debug.LogError(text);
		ShowError(text, time);
	}
}
