using UnityEngine;

public class MVRPremiumController : MonoBehaviour, IMVRPremiumListener
{
	void Awake()
	{
		// Registered in Awake, so the listener is in place before any Start method runs.
		MVRRegisterController.SetPremiumListener(this);	
	}

	#region IMVRPremiumListener implementation
	public void OnPremiumResponse (bool premium)
	{
		if(premium)
		{
			//update ui with premium content
			Debug.Log("Contenido premium desbloqueado!");
		}
		else
		{
			//premium content should be locked
			Debug.Log("Sin acceso a contenido premium");
		}
	}
	#endregion
}
