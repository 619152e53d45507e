/*
 * Drives the registration screen. On Start it subscribes to MVRRegister state changes, then skips
 * to the main menu when the user is already registered, or submits a stored email again. Each
 * state change or activation response shows a translated info or error message through Message,
 * and success loads the main menu scene after LoadLevelDelay. The msg fields are passed through
 * MVRTranslations.GetText as keys, so editing them in the inspector changes which translation is
 * looked up.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;


public class MVRRegisterController : MonoBehaviour {
	
	public MVRUserMessage Message;
	public MVRRegisterInput RegisterInput;
	public MVRRegisterInputKey InputKey;

	public GameObject virtualKey;	// Id necesario para comprobar o ocultar el boton en cardboard

	public GameObject buttonGoNextLevel;
	
	public float MessageTime = 2;
	public float LoadLevelDelay = 1;
	
	public string msgConnecting = "Conectando...";
	public string msgNoEmail = "Debes indicar un email";		// No ha indicado email
	public string msgInvalidEmail = "Email no válido";			// Indicado email no formato email
	public string msgValidating = "Validando...";
	public string msgRequestError = "Error identificando el usuario";
	public string msgEmailEnviado = "Se ha enviado un email a la dirección indicada.";
	public string msgInactiveEmail = "Cuenata inactiva. Revise su correo electrónico.";	// email existe pero inactivo
	public string msgRegisterOk = "Registro correcto.";
	public string msgDisconnected = "Error de conexión";
	public string msgNoKey = "Debes indicar un código";     // No ha indicado clave
	/// <summary>
	/// Kept as a key, so the shown text comes from the translation table and falls back to this
	/// literal when no entry exists.
	/// </summary>
	public string msgInvalidCode = "INVALID_CODE";

	/// <summary>
	/// Reports the current premium status to the listener once instead of subscribing it.
	/// </summary>
	public static void SetPremiumListener(IMVRPremiumListener listener) {
		listener.OnPremiumResponse(MVRRegister.IsPremium);
	}

	public void GoToNextLevel(float delay = 0) {
		StartCoroutine(WaitAndGoToNextLevel(delay));
	}
	
	
	/// <summary>
	/// Waits the given delay, then loads the main menu scene named in MVRConsts.
	/// </summary>
	public IEnumerator WaitAndGoToNextLevel(float delay) {
		yield return new WaitForSeconds(delay);

		SceneManager.LoadScene(MVRConsts.Instance.MainMenuScene);
	}
	
	
	/// <summary>
	/// Starts verification of the typed email; the results arrive through OnRegisterStateSetted.
	/// </summary>
	public void Submit() {
		MVRRegister.Instance.verifyUser(RegisterInput.Email);
	}
	
	
	public void OnChecking() {
		Message.ShowInfo(msgConnecting);
	}
	
	public void OnFinished() {
		Message.Hide();
	}
	
	public void OnUserRequired() {
		Message.Hide();
		Debug.Log("abrir menu registro");
	}
	
	
	/// <summary>
	/// Shows the connecting message first, then maps each activation result to its message; Ok
	/// continues to the main menu.
	/// </summary>
	public void ActivateUser() {
		WhenVerifying();
		MVRRegister.Instance.ActivateUser(RegisterInput.Email, InputKey.Key, (response) => {			
			switch (response.State) {
			case MVRRegister.MVRRegisterActivateState.Ok:
				WhenRegistered();
				break;
			
			case MVRRegister.MVRRegisterActivateState.Disconnected:
				WhenDisconnected();
				break;
			
			case MVRRegister.MVRRegisterActivateState.Error:
				WhenError(response.Message);
				break;
			
			case MVRRegister.MVRRegisterActivateState.InvalidCode:
				Message.ShowError(MVRTranslations.GetText(msgInvalidCode), MessageTime);
				break;

			case MVRRegister.MVRRegisterActivateState.EmptyEmail:
				WhenNoEmail();
				break;

			case MVRRegister.MVRRegisterActivateState.EmptyKey:
				WhenNoKey();
				break;
			};
		});
	}
	
	

	void Start() {
		MVRRegister.Instance.OnRegisterStateSetted += OnRegisterStateSetted;
		
		// The continue button stays hidden until a state tells the user to check their mail.
		buttonGoNextLevel.SetActive(false);
		
		// Already registered users skip the form; an email saved from an earlier attempt is
		// verified again without input.
		if (MVRRegister.IsRegistered) {
			GoToNextLevel(0);
		}
		else if (!string.IsNullOrEmpty(MVRRegister.Email)) {
			RegisterInput.Email = MVRRegister.Email;
			Submit();
		}
	}
	
	
	/// <summary>
	/// REGISTERED and ACTIVE both count as success. EMAIL_SENT and INACTIVE hide the form and the
	/// optional virtual keyboard and show the continue button, INACTIVE's error being shown with a
	/// -1 time; other states only show a message.
	/// </summary>
	private void OnRegisterStateSetted(MVRRegister controller, MVRRegisterState preivousState) {
		switch (controller.State) {
		case MVRRegisterState.NO_EMAIL:
			WhenNoEmail();
			break;

		case MVRRegisterState.INVALID_EMAIL:
			Message.ShowError(MVRTranslations.GetText(msgInvalidEmail), MessageTime);
			break;

		case MVRRegisterState.REGISTERED:
		case MVRRegisterState.ACTIVE:
			WhenRegistered();
			break;
		
		case MVRRegisterState.VERIFYING:
			WhenVerifying();
			break;

		case MVRRegisterState.EMAIL_SENT:
			Message.ShowInfo(MVRTranslations.GetText(msgEmailEnviado));
			RegisterInput.gameObject.SetActive(false);
			buttonGoNextLevel.SetActive(true);
			if (virtualKey != null)
				virtualKey.SetActive(false);
			break;
		
		case MVRRegisterState.INACTIVE:
			Message.ShowError(MVRTranslations.GetText(msgInactiveEmail), -1f, true);
			RegisterInput.gameObject.SetActive(false);
			buttonGoNextLevel.SetActive(true);
			if (virtualKey != null)
				virtualKey.SetActive(false);
			break;
		
		case MVRRegisterState.ERROR:
			WhenError(controller.LastError);
			break;
		
		case MVRRegisterState.DISCONNECTED:
			WhenDisconnected();
			break;
		
		}
	}	
	
	private void WhenRegistered() {
		Message.ShowInfo(MVRTranslations.GetText(msgRegisterOk));
		GoToNextLevel(LoadLevelDelay);
	}
	
	private void WhenDisconnected() {
		Message.ShowError(MVRTranslations.GetText(msgDisconnected), MessageTime);
	}
	
	
	private void WhenVerifying() {
		Message.ShowInfo(MVRTranslations.GetText(msgConnecting));
	}

	private void WhenError(string error) {
		// The raw error goes only to the log; the user sees the generic translated message.
		if (!string.IsNullOrEmpty(error))
			Debug.LogFormat("MVRRegisterController error: {0}", error);
		Message.ShowError(MVRTranslations.GetText(msgRequestError), MessageTime);
	}

	private void WhenNoEmail() {
		Message.ShowError(MVRTranslations.GetText(msgNoEmail), MessageTime);
	}

	private void WhenNoKey() {
		Message.ShowError(MVRTranslations.GetText(msgNoKey), MessageTime);
	}





	/// <summary>
	/// These scene names must match scenes in the build settings for LoadScene to find them.
	/// </summary>
	public void NoCardboard() {
		SceneManager.LoadScene("RegistroNOSBS");
	}

	public void Cardboard() {
		SceneManager.LoadScene("RegistroSBS");
	}

}
