/*
 * Checks an email locally, passes it to RegistrationService, and activates an account with an
 * emailed key, keeping the premium, registered and email values in PlayerPrefs. verifyUser reports
 * only through state changes, each raising OnRegisterStateSetted with the state it replaced.
 * ActivateUser reports once, through its own callback. Local checks answer before the method
 * returns, and service outcomes arrive from the service's callback.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

// Cliente del servicio de registro: verifica el email, activa la cuenta con el código enviado y guarda el estado.
public class MVRRegister : MonoBehaviour
{
	public enum MVRRegisterActivateState { Ok, Disconnected, Error, InvalidCode, EmptyEmail, EmptyKey }

	public class MVRRegisterActivateResponse
	{
		public MVRRegisterActivateState State;
		public string Message;
	}

	public delegate void OnRegisterStateSettedDelegate(MVRRegister register, MVRRegisterState previousState);
	public delegate void OnRegisterPremiumChangedDelegate(bool premium);

	public event OnRegisterStateSettedDelegate OnRegisterStateSetted;
	public event OnRegisterPremiumChangedDelegate OnRegisterPremiumChanged;

	const string _prefsPremium = "_mvr_register_premium_";
	const string _prefsRegistered = "_mvr_register_registered_";
	const string _prefsEmail = "_mvr_register_email_";

	static MVRRegister _instance;

	// Made on first use in the current scene, so listeners of an unloaded scene go with it.
	public static MVRRegister Instance {
		get {
			if (_instance == null)
				_instance = new GameObject("MVRRegister").AddComponent<MVRRegister>();
			return _instance;
		}
	}

	public static bool IsPremium {
		get { return PlayerPrefs.GetInt(_prefsPremium, 0) == 1; }
		set {
			PlayerPrefs.SetInt(_prefsPremium, value ? 1 : 0);
			PlayerPrefs.Save();
			// Saving comes before listeners are told, and reading Instance here creates the
			// component object if the scene has none.
			if (Instance.OnRegisterPremiumChanged != null)
				Instance.OnRegisterPremiumChanged(value);
		}
	}

	public static bool IsRegistered {
		get { return PlayerPrefs.GetInt(_prefsRegistered, 0) == 1; }
		set {
			PlayerPrefs.SetInt(_prefsRegistered, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public static string Email {
		get { return PlayerPrefs.GetString(_prefsEmail, string.Empty); }
		private set {
			PlayerPrefs.SetString(_prefsEmail, value);
			PlayerPrefs.Save();
		}
	}

	public MVRRegisterState State { get; private set; }
	public string LastError { get; private set; }

	void SetState(MVRRegisterState state) {
		// Previous is captured before the assignment, so listeners get the old state as an
		// argument and the new one from State.
		MVRRegisterState previous = State;
		State = state;
		if (OnRegisterStateSetted != null)
			OnRegisterStateSetted(this, previous);
	}

	static bool IsValidEmail(string email) {
		return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
	}

	// NO_EMAIL when none is given, INVALID_EMAIL when the text is no email address.
	public void verifyUser(string email) {
		// VERIFYING is always set first, so an empty or malformed email still fires two state
		// events back to back.
		SetState(MVRRegisterState.VERIFYING);
		if (string.IsNullOrEmpty(email)) {
			SetState(MVRRegisterState.NO_EMAIL);
			return;
		}
		if (!IsValidEmail(email)) {
			SetState(MVRRegisterState.INVALID_EMAIL);
			return;
		}
		Email = email;
		RegistrationService.Verify(email, (answer) => {
			switch (answer) {
			case RegistrationAnswer.EmailSent:
				IsRegistered = false;
				SetState(MVRRegisterState.EMAIL_SENT);
				break;
			case RegistrationAnswer.Inactive:
				IsRegistered = false;
				SetState(MVRRegisterState.INACTIVE);
				break;
			case RegistrationAnswer.Active:
				IsRegistered = true;
				SetState(MVRRegisterState.ACTIVE);
				break;
			default:
				// LastError holds the enum name of the unexpected answer and is written only here,
				// so a later success leaves it unchanged.
				LastError = answer.ToString();
				SetState(MVRRegisterState.ERROR);
				break;
			}
		});
	}

	public void ActivateUser(string email, string key, Action<MVRRegisterActivateResponse> callback) {
		// These two checks call back before ActivateUser returns and leave Message null.
		if (string.IsNullOrEmpty(email)) {
			callback(new MVRRegisterActivateResponse { State = MVRRegisterActivateState.EmptyEmail });
			return;
		}
		if (string.IsNullOrEmpty(key)) {
			callback(new MVRRegisterActivateResponse { State = MVRRegisterActivateState.EmptyKey });
			return;
		}
		RegistrationService.Activate(email, key, (answer) => {
			MVRRegisterActivateResponse response = new MVRRegisterActivateResponse { Message = answer.ToString() };
			switch (answer) {
			case RegistrationAnswer.Active:
				// Only the Active answer stores the email and the registered flag; IsPremium is
				// not changed here.
				Email = email;
				IsRegistered = true;
				response.State = MVRRegisterActivateState.Ok;
				break;
			case RegistrationAnswer.InvalidCode:
				response.State = MVRRegisterActivateState.InvalidCode;
				break;
			default:
				response.State = MVRRegisterActivateState.Error;
				break;
			}
			callback(response);
		});
	}
}
