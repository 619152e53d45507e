using UnityEngine;

// Muestra su mensaje hasta el siguiente toque o click; entonces lo oculta y llama al callback.
public class MVRUserTouchMessage : MonoBehaviour {
	public delegate void OnTouchDelegate();

	public GUIText message;

	private OnTouchDelegate onTouch;
	private int shownFrame = -1;

	protected virtual void Awake () {
		message.enabled = false;
	}

	void Start () {
		message.text = MVRTranslations.GetText(message.text);
	}

	public void Show(OnTouchDelegate callback) {
		onTouch = callback;
		shownFrame = Time.frameCount;
		message.enabled = true;
	}

	void Update () {
		if (message.enabled && Time.frameCount > shownFrame && Input.GetMouseButtonUp(0)) {
			message.enabled = false;
			if (onTouch != null)
				onTouch();
		}
	}
}
