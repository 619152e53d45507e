/*
 * Mode menu, exposed through Instance from Awake. Action selects safari mode and starts only for
 * premium or registered users; otherwise it only hides the menu. Photo starts at once. Buy and
 * restore hide the menu while PremiumPurchase runs. The menu returns in onPurchaseFinished, which
 * hides buy and restore once premium.
 */
using UnityEngine;
using MVR.BILLING;
using MVR.BILLING.API;

public class MenuGameMode : MonoBehaviour 
{
    public GameManager gameManager;
    public GameObject gameInterface;
    public InstructionsMenu instructions;

    

    private Button actionButton;
    private Button photoButton;
    private Button buyButton;
    private Button restoreButton;

    public static MenuGameMode Instance { get; private set; }
    
	void OnActionClick()
    {
        gameManager.SelectMode(GameManager.SAFARI_MODE);
        if (MVRRegister.IsPremium || MVRRegister.IsRegistered)
        {
            StartGame();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void OnPhotoClick()
    {
        gameManager.SelectMode(GameManager.PHOTO_MODE);
        StartGame();
    }

    void OnBuyClick()
    {
        gameObject.SetActive(false);
        FindObjectOfType<PremiumPurchase>().Request(onPurchaseFinished);
    }

    void OnRestoreClick()
    {
        gameObject.SetActive(false);
        FindObjectOfType<PremiumPurchase>().Request(onPurchaseFinished, true);
    }

    void onPurchaseFinished()
    {
        checkPremium();
        gameObject.SetActive(true);
    }

    private void checkPremium()
    {
        if(MVRRegister.IsPremium)
        {
            buyButton.gameObject.SetActive(false);
            restoreButton.gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start () {
        // Children named "ActionButton", "PhotoButton", "BuyButton" and "RestoreButton", each with
        // a Button component, are required here; otherwise these lookups fail.
        actionButton = transform.Find("ActionButton").GetComponent<Button>();
        photoButton = transform.Find("PhotoButton").GetComponent<Button>();
        buyButton = transform.Find("BuyButton").GetComponent<Button>();
        restoreButton = transform.Find("RestoreButton").GetComponent<Button>();

        actionButton.AddClickDelegate(OnActionClick);
        photoButton.AddClickDelegate(OnPhotoClick);
        buyButton.AddClickDelegate(OnBuyClick);
        restoreButton.AddClickDelegate(OnRestoreClick);

        MVRTranslations.SetTextInChildGUI(actionButton.gameObject, "Text");
        MVRTranslations.SetTextInChildGUI(photoButton.gameObject, "Text");
        MVRTranslations.SetTextInChildGUI(buyButton.gameObject ,"Text");
        MVRTranslations.SetTextInChildGUI(restoreButton.gameObject, "Text");

        checkPremium();
	}

    /// <summary>
    /// Entry turns off side-by-side view. StartGame reverses this: it hides the menu, leaves menu
    /// state, turns on SBS mode and enables MVRInput.
    /// </summary>
    public void EnterMenu()
    {
        MVRCamera.GetActiveCamera().DisableSBS();
        gameObject.SetActive(true);
        gameManager.OnMenuEnter();
    }

    public void StartGame()
    {
        gameObject.SetActive(false);
        gameManager.OnMenuExit();
        gameManager.SetSBSMode(true);


        ScoutingMode.disableNextPhoto = true;
        MVRInput.Enable();
    }
}
