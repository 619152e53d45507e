/*
 * The hint text is a static GUIText assigned in Start, so Show and Hide rely on that Start having
 * run. Update shows it only in SBS view, while unpaused and not yet viewed. Hide counts only in
 * SBS view and then marks it viewed for the rest of the process.
 */
using UnityEngine;


public class OptionsReminder : MonoBehaviour
{
    private static GUIText text;
    private static bool viewed = false;

    public static void Show()
    {
        Debug.Log("show");
        if (viewed)
        {
            return;
        }
        text.enabled = true;
    }

    public static void Hide()
    {
        if(!MVRCamera.GetActiveCamera().IsSBS())
        {
            return;
        }
        viewed = true;
        text.enabled = false;
    }
    // Use this for initialization
    void Start()
    {
        text = GetComponent<GUIText>();
        text.text = MVRTranslations.GetText(text.text);
    }

    // Update is called once per frame
    void Update()
    {
        if (!MVRCamera.GetActiveCamera().IsSBS())
        {
            text.enabled = false;
            return;
        }

        if(!viewed)
        {            
            if(!GameManager.IsPaused())
            {
                text.enabled = true;
            }
            else
            {
                text.enabled = false;
            }
            
        }
        
    }
}
