/*
 * Turns touch, key binding and mouse input into press, release and click events for a GUITexture
 * button. Update polls touch and bindings every frame. A click fires only on release and, for
 * touch and mouse, only when the release is inside the button.
 */
using UnityEngine;

// Representa un botón del juego con callbacks al pulsar, soltar y hacer click, mediante toques o teclas asociadas.
public class Button : MonoBehaviour {
	public delegate void onClickDelegate();
	public delegate void onPressedDelegate();
	public delegate void onReleasedDelegate();
	public event onClickDelegate onClick;
	public event onPressedDelegate onPressed;
	public event onReleasedDelegate onReleased;
	public bool active {
		get{return gameObject.activeSelf;}
		set{gameObject.SetActive(value);}
	}
	public bool cancelNextClick;
	
	private KeyCode[] bindings;
	private GUITexture guiTex;
	protected bool isPressed;
	/// <summary>
	/// Holds the tracked touch fingerId, 1 for a key or mouse press, or -1 when nothing is held.
	/// </summary>
	protected int pressed = -1;
	
	public bool IsPressed() {
		return isPressed;
	}
	
	public void SetBindings(KeyCode[] _bindings) {
		bindings = _bindings;
	}
	
	public KeyCode[] GetBindings() {
		return bindings;
	}
	
	public void AddPressedDelegate(onPressedDelegate d) {
		onPressed += new onPressedDelegate(d.Invoke);
	}
	
	public void AddReleasedDelegate(onReleasedDelegate d) {
		onReleased += new onReleasedDelegate(d.Invoke);
	}
	
	public void AddClickDelegate(onClickDelegate d) {
		onClick += new onClickDelegate(d.Invoke);
	}
	
	protected void ClearEvents() {
		onClick = null;
		onPressed = null;
		onReleased = null;
	}
	
	protected virtual void Start() {
		guiTex = this.GetComponent<GUITexture>();
		pressed = -1;
	}
	
	protected void Click() {
		// Swallows exactly one click; press and release events still fire.
		if(cancelNextClick) {
			cancelNextClick = false;
			return;
		}
		if (onClick != null)
			onClick();
	}
	
	protected virtual bool Test(Vector3 position) {
		return guiTex.HitTest(position);
	}
	
	private void CheckTouch() {
		if(Input.touchCount > 0) {
			// Only a touch that begins inside the button is captured, and the first match wins.
			if(pressed == -1) {
				for (int i = 0; i < Input.touchCount; ++i) {
					Touch touch = Input.GetTouch(i);
					if(touch.phase == TouchPhase.Began && Test(touch.position)) {
						pressed = touch.fingerId;
						isPressed = true;
						if (onPressed != null)
							onPressed();
						break;
					}
				}
			} else {
				for (int i = 0; i < Input.touchCount; ++i) {
					Touch touch = Input.GetTouch(i);
					if(touch.fingerId == pressed 
						&& (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)) {
						// A canceled touch releases without clicking.
						if(touch.phase == TouchPhase.Ended && Test(touch.position))
							Click();
						pressed = -1;
						isPressed = false;
						if (onReleased != null)
							onReleased();
						break;
					}
				}
			}
		}
	}
	
	private void SetPressed() {
		pressed = 1;
		isPressed = true;
		if (onPressed != null)
			onPressed();
	}
	
	private void SetReleased() {
		pressed = -1;
		isPressed = false;
		if (onReleased != null)
			onReleased();
	}
	
	private void CheckBindings() {
		if(bindings != null) {
			foreach(KeyCode kc in bindings) {
				if(Input.GetKeyDown(kc)) {
					SetPressed();
					break;
				}
			}
			foreach(KeyCode kc in bindings) {
				if(Input.GetKeyUp(kc)) {
					// A key release clicks without a position test, and only when a press was
					// recorded.
					if(pressed != -1) {
						Click();
						SetReleased();
					}
					break;
				}
			}
		}
	}
	
	private void CheckMouse() {
		if (Input.GetMouseButtonDown(0) && Test(Input.mousePosition)) {
			SetPressed();
		}
		if(Input.GetMouseButtonUp(0) && pressed != -1) {
			if(Test(Input.mousePosition))
				Click();
			SetReleased();
		}
	}
	
	public void Select() {
		if(guiTex != null) {
			Color color = guiTex.color;
			// Selected buttons use alpha 0.5 and deselected ones 0.25.
			guiTex.color = new Color(color.r, color.g, color.b, 0.5f);
		}
	}
	
	public void Deselect() {
		if(guiTex != null) {
			Color color = guiTex.color;
			guiTex.color = new Color(color.r, color.g, color.b, 0.25f);
		}
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		CheckTouch();
		CheckBindings();
	}
}
