/// <summary>
/// Declares callback contracts for the premium check, the registration flow and register state
/// updates, plus enums for register responses, split into states and error states, and for purchase
/// and restore outcomes.
/// </summary>
public interface IMVRPremiumListener
{
	void OnPremiumResponse(bool premium);
}

public interface IMVRRegisterListener
{
	void OnChecking();
	void OnFinished();		
	void OnUserRequired();	
	void OnResponse(MVRRegisterResponse response);
	void OnRequestFailed();		
}

public interface IMVRRegisterUpdateListener
{
	void OnRegisterStateUpdated();
	void OnRegisterStateFailed();
}

public enum MVRRegisterResponse
{	
	//Register states
	ACTIVE,
	INACTIVE,
	EMAIL_SENT,
	REGISTERED,
	
	//Error states
	INVALID_EMAIL,
	NO_EMAIL,	
	ERROR
};

public enum MVRBillingPurchaseState
{	
	OK,
	FAILED,
	CANCELED
};

public enum MVRBillingRestoreState
{	
	OK,
	FAILED
};
