/*
 * Runs a premium purchase or restore overlay. Request sets a single finish callback, shows the
 * children with a processing message and calls billing. Each result callback writes a message with
 * a tap prompt, may update premium status in GameManager and clears hold. Update then waits for a
 * tap to hide the overlay, which fires the finish callback.
 */
using UnityEngine;

public class PremiumPurchase : MonoBehaviour, IMVRBillingListener
{
	#region Inspector fields
	public GameManager gameManager;
	public GameObject gameInterface;
	public GameObject arpon;
	public GUIText message;
	#endregion
		
	#region Other fields
	private bool register = false;
	private static bool purchased = false;
	private string[] keys;
	private static string touchToContinue;
	private static PremiumPurchase _instance;
	private static bool isActive = false;

	//delegates
	public delegate void onFinishedDelegate();

	public event onFinishedDelegate onFinished;

	/// <summary>
	/// While true, taps are ignored, so the overlay can't be dismissed before a billing result
	/// arrives.
	/// </summary>
	private bool hold = true;

	#endregion

	#region Main

	/// <summary>
	/// Removes every subscribed handler first, so at most d stays subscribed; a null d leaves none.
	/// </summary>
	public void SetFinishedDelegate(onFinishedDelegate d)
	{
		if(onFinished != null)
		{
			foreach(onFinishedDelegate del in onFinished.GetInvocationList())
				onFinished -= del;			
		}		
		if(d != null)
		{
			onFinished += d;
		}
	}


	/// <summary>
	/// Static and set by Start, so Request can run Start itself when called before it.
	/// </summary>
	static bool started = false;

	public static void Check()
	{

	}
	#endregion

	#region MonoBehaviour implementation

	void Start() {

		started = true;

		//initialize billing
		MVRBilling.SetBillingListener(this);

		touchToContinue = MVRTranslations.GetText("{n}Toca para continuar...");
	}
			
	// Update is called once per frame
	void Update () {
		
		// isActive is static, so Activate on any instance gates this check.
		if (!isActive)
			return;	
		
		//press to continue
		if (!hold && Input.GetMouseButtonUp(0))
		{			
			Activate(false);
		}
	}

	#endregion

	#region Other

	public void Activate(bool active)
	{
		isActive = active;
		
		// Only children are toggled; this object stays active so Update keeps polling.
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(active);
		}
		
		if (active)
		{			
			gameManager.OnMenuEnter();
		}
		else
		{
			// Fires on every deactivation, including after a tap.
			if (onFinished != null)
				onFinished();
		}
	}
	#endregion

	#region Billing requests (purchase, verify and register)
	
	//Launch purchase
	public void Request(onFinishedDelegate d, bool restore = false)
	{
		//set finish delegate
		SetFinishedDelegate(d);
		
		Debug.Log("Iniciando compra");
		
		//little hack to start in test scene
		if(!started)
			Start();
		
		//set message in hold state
		this.hold = true;		
		// Hold and message are set before billing is called, so a result callback overwrites them
		// rather than the reverse.
		this.message.text = MVRTranslations.GetText("Procesando...");

		//activate this element
		Activate(true);

		//request purchase
		if(restore)
		{
			MVRBilling.RestoreAll();
		}
		else
		{
			MVRBilling.Purchase("com.landerex.sharksvr.premium");	
		}
	}
	#endregion

	#region IMVRBillingListener calbacks
	
	public void OnBillingReady (MVRBillingState state)
	{
		Debug.Log("Billing ready");
	}

	public void OnBillingRestored (bool ok)
	{
		if(ok)
		{
			//check item
			if(MVRBilling.GetItemCount("com.landerex.sharksvr.premium") > 0)
			{
				GameManager.SetPremium(true);
				message.text = MVRTranslations.GetText("Versión PREMIUM restaurada") + touchToContinue;		
			}
			else
			{
				message.text = MVRTranslations.GetText("Sin versión PREMIUM") + touchToContinue;
			}
		}
		else
		{
			message.text = MVRTranslations.GetText("Error restaurando las compras") + touchToContinue;
		}	
		
		hold = false;
	}

	public void OnBillingCanceled (MVRBillingItem item)
	{
		message.text = MVRTranslations.GetText("Compra cancelada") + touchToContinue;
		hold = false;
	}

	public void OnBillingFailed (MVRBillingItem item)
	{
		message.text = MVRTranslations.GetText("Error al procesar la compra") + touchToContinue;
		hold = false;
	}

	public void OnBillingCompleted (MVRBillingItem item, string receipt)
	{		
		//purchase valid, premium content unlocked!
		if(item != null && item.id == "com.landerex.sharksvr.premium" && MVRBilling.GetItemCount("com.landerex.sharksvr.premium") > 0)
		{
			message.text = MVRTranslations.GetText("¡Versión PREMIUM desbloqueada!") + touchToContinue;
			GameManager.SetPremium(true);
		}
		else
		{
			message.text = MVRTranslations.GetText("Error al procesar la compra") + touchToContinue;
		}
		hold = false;
	}

	public void OnBillingDeferred (MVRBillingItem item)
	{
		message.text = MVRTranslations.GetText("La compra necesita ser aprobada por un adulto") + touchToContinue;
		// Deferred and refunded purchases both turn premium off.
		GameManager.SetPremium(false);
		hold = false;
	}

	public void OnBillingRefunded (MVRBillingItem item)
	{
		message.text = MVRTranslations.GetText("La compra ha sido reembolsada") + touchToContinue;
		GameManager.SetPremium(false);
		hold = false;
	}
	#endregion
}
