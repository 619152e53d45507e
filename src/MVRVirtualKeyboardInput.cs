using UnityEngine;
using UnityEngine.UI;

// Campo de texto en el que puede escribir el teclado virtual.
public class MVRVirtualKeyboardInput : MonoBehaviour {
	public InputField InField;
	public bool AlwaysListen;
}
