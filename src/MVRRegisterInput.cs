using UnityEngine;
using UnityEngine.UI;

public class MVRRegisterInput : MonoBehaviour {
	public string Email {
		get { return GetComponent<InputField>().text.Trim(); }
		set { GetComponent<InputField>().text = value; }
	}
}
