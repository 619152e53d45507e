/*
 * Registers as billing listener first. A user neither premium nor registered whose "admod" pref is
 * 1 has the pref cleared and is sent to "Admod_Scene". Otherwise the key is deleted and this
 * GameObject destroys itself.
 */
using UnityEngine;
using MVR.BILLING;
using MVR.BILLING.API;


public class goToAd : MonoBehaviour, MVR.BILLING.API.IMVRBillingListener {

	// Use this for initialization
	void Start () {
        MVRBilling.SetBillingListener(this);
        if (!MVRRegister.IsPremium && !MVRRegister.IsRegistered && PlayerPrefs.GetInt("admod") == 1)
        {
            PlayerPrefs.SetInt("admod", 0);
            UnityEngine.SceneManagement.SceneManager.LoadScene("Admod_Scene");
        }
        else
        {
            PlayerPrefs.DeleteKey("admod");
            Destroy(this.gameObject);
        }
        
    }

    public void OnBillingEvent(MVRBillingInfo info)
    {
        
    }
}
