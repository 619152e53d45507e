// Stand-in for the store's billing SDK: the user never pays here. Purchase ends in OnBillingFailed, RestoreAll in
// OnBillingRestored(true) with what is owned, which is nothing unless a test's own call owns an item.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum MVRBillingState { READY }

public class MVRBillingItem
{
	public string id;
}

public interface IMVRBillingListener
{
	void OnBillingReady(MVRBillingState state);
	void OnBillingRestored(bool ok);
	void OnBillingCanceled(MVRBillingItem item);
	void OnBillingFailed(MVRBillingItem item);
	void OnBillingCompleted(MVRBillingItem item, string receipt);
	void OnBillingDeferred(MVRBillingItem item);
	void OnBillingRefunded(MVRBillingItem item);
}

public static class MVRBilling
{
	static object listener;
	static readonly Dictionary<string, int> owned = new Dictionary<string, int>();

	public static void SetBillingListener(IMVRBillingListener l) { listener = l; Engine.Later(0, () => (listener as IMVRBillingListener)?.OnBillingReady(MVRBillingState.READY)); }

	public static void SetBillingListener(MVR.BILLING.API.IMVRBillingListener l) => listener = l;

	public static void Purchase(string id) => Answer(id, l => l.OnBillingFailed(new MVRBillingItem { id = id }));

	public static void RestoreAll() => Answer(null, l => l.OnBillingRestored(true));

	public static int GetItemCount(string id) => owned.TryGetValue(id, out int n) ? n : 0;

	/// <summary>For tests only: the store reports the item as owned.</summary>
	public static void SetOwnedForTest(string id, int count) => owned[id] = count;

	static void Answer(string id, System.Action<IMVRBillingListener> call) => Engine.Later(1f, () => {
		Engine.Out.WriteLine("[store] " + (id == null ? "restore: " + (owned.Count == 0 ? "nothing owned" : string.Join(", ", owned.Select(o => o.Key + " x" + o.Value))) : "purchase " + id + ": not paid"));
		if (listener is IMVRBillingListener l) call(l);
		else (listener as MVR.BILLING.API.IMVRBillingListener)?.OnBillingEvent(new MVR.BILLING.API.MVRBillingInfo());
	});
}

namespace MVR.BILLING.API
{
	public class MVRBillingInfo { }

	public interface IMVRBillingListener
	{
		void OnBillingEvent(MVRBillingInfo info);
	}
}
