using UnityEngine;

/// <summary>
/// Counts for testItemId change only after a successful restore or a completed purchase of that id.
/// </summary>
public class DemoBilling : MonoBehaviour, IMVRBillingListener {

	/// <summary>
	/// The count shown on screen stays 0 until one of those callbacks updates it.
	/// </summary>
	private int testItem1 = 0;
	public string testItemId = "com.test.item1";		//Test item for IOS

	// Use this for initialization
	void Awake () {

		//set billing listener before anything
		MVRBilling.SetBillingListener(this);
	}

	//Buy and restore buttons
	void OnGUI() {

		//buy button
		if (GUI.Button(new Rect(0, Screen.height - Screen.width/12f, Screen.width/2f, Screen.width/12f), "Buy")) {
			MVRBilling.Purchase(testItemId);
		}

		//restore transactions button
		if (GUI.Button(new Rect(Screen.width / 2f, Screen.height - Screen.width / 12f, Screen.width / 2f, Screen.width/12f), "Restore transactions")) {
			MVRBilling.RestoreAll();
		}
		
		//item count label
		GUI.Label(new Rect(10, 10, 500, 50),"Item com.test.item1 count: " + testItem1);
	}

	#region IMVRBillingListener implementation
	//Billing is ready
	public void OnBillingReady (MVRBillingState state)
	{
		Debug.Log("Billing ready. State: " + state);
	}
	//restore of previous purchases done
	public void OnBillingRestored (bool ok)
	{
		if(ok)
		{
			Debug.Log("Items restored ok");
			//update testItem count
			testItem1 = MVRBilling.GetItemCount(testItemId);
		}
		else
		{
			Debug.LogError("Error restoring items");
		}
	}
	//user canceled purchase (android)
	public void OnBillingCanceled (MVRBillingItem item)
	{
		Debug.LogError("Item purchase canceled by user: " + item.id);
	}
	//item purchase failed (android)
	public void OnBillingFailed (MVRBillingItem item)
	{
		Debug.LogError("Item purchase failed: " + item.id);
	}
	//purchase completed (android) add virtual item here
	public void OnBillingCompleted (MVRBillingItem item, string receipt)
	{
		Debug.Log("Item purchase completed: " + item.id);
		Debug.Log("Receipt: " + receipt);

		//update testItem count
		if(item.id == testItemId)
		{
			// The count is re-read from MVRBilling rather than incremented, so a repeated callback
			// gives the same value.
			testItem1 = MVRBilling.GetItemCount(item.id);

		}
	}
	//purchase deferred (android)
	public void OnBillingDeferred (MVRBillingItem item)
	{
		Debug.Log("Item purchase waiting for parent approval: " + item.id);
	}
	//item was refunded (android)
	public void OnBillingRefunded (MVRBillingItem item)
	{
		Debug.Log("Item was refunded: " + item.id);
	}
	#endregion
}
