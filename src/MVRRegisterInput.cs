using UnityEngine;
using UnityEngine.UI;

public class MVRRegisterInput : MonoBehaviour {
	public MVRRegisterMenu EmailBox;	// flat view: the register menu's email box, read before the field once it holds text

	public string Email {
		get {
			if (EmailBox != null && EmailBox.GetEmail().Trim().Length > 0)
				return EmailBox.GetEmail().Trim();
			return GetComponent<InputField>().text.Trim();
		}
		set { GetComponent<InputField>().text = value; }
	}
}
