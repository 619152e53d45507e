/*
 * Remote-controller event interface: the constants name button and trackpad event codes, and both
 * query methods set eventId to -1 and return false. Start, Update and OnApplicationPause are
 * forwarded to startRC with Application.dataPath, updateRC, and pauseRC or resumeRC. These only
 * log or do nothing.
 */
using UnityEngine;

public class NMRCManager : MonoBehaviour {

    public const int BUTTON_PRESSED = 0;
    public const int BUTTON_RELEASED = 1;

    public const int TRACKPAD_TOUCHBEGAN = 7;
    public const int TRACKPAD_TOUCHMOVED = 8;
    public const int TRACKPAD_TOUCHENDED = 9;
    public const int TRACKPAD_TAP = 10;

    public static bool getRCButtonMessage(string ctrlName, ref int eventId)
    {

        eventId = -1;
        return false;
    }

    public static bool getRCTrackpadMessage(string ctrlName, ref int eventId, ref float x, ref float y, ref int touchId)
    {

        eventId = -1;
        return false;
    }

	private static void startRC(string path)
	{
        Debug.Log("startRC");

	}

	private static void updateRC()
	{

	}

	private static void pauseRC() {
		Debug.Log ("pauseRC");
	}
	
	private static void resumeRC() {
		Debug.Log ("resumeRC");
	}

	// Use this for initialization
	void Start () {
        startRC(Application.dataPath);
	}
	
	// Update is called once per frame
	void Update () {
        updateRC();
	}

	void OnApplicationPause(bool pauseStatus) {
		if ( pauseStatus ) { pauseRC(); }
		else { resumeRC(); }
	}
}
