/*
 * Debug panel that opens when a HackActivator fires, with toggles bound to the registration flags
 * and the Hack store-test settings. Awake finds the activator and the purchase toggles, Start
 * wires their listeners, and Show reloads every toggle from the stored values each time the panel
 * opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class HackPopup : MonoBehaviour {

	public GameObject Root;
	public Transform PurhcaseRoot;
	public Toggle TogPurchaseConsumable;
	public Toggle TogBought;
	public Toggle TogRegistered;

	private HackActivator _hack;
	private Toggle[] _togsPurhcase;

	public void Show(bool show) {
		Root.SetActive(show);
		if (show) {
			TogBought.isOn = MVRRegister.IsPremium;
			TogRegistered.isOn = MVRRegister.IsRegistered;
			// Purchase toggles are matched to response values by their order under PurhcaseRoot,
			// so their child order must follow GooglePlayStaticResponse.
			_togsPurhcase[(int)Hack.GooglePlayResponse].isOn = true;
			TogPurchaseConsumable.isOn = Hack.UseConsumableItem;
		}
	}

    private void Awake() {
        _hack = FindObjectOfType<HackActivator>();
		_togsPurhcase = PurhcaseRoot.GetComponentsInChildren<Toggle>();
    }

	private void Start() {
		if (null != _hack) {
			_hack.OnActivated += () => {
				Show(true);
			};
		}

		foreach (Toggle tog in _togsPurhcase) {
			tog.onValueChanged.AddListener((value) => {
				if (value) {
					// The toggle's sibling index is taken as the enum value; a toggle being turned
					// off writes nothing.
					Hack.GooglePlayResponse = (Hack.GooglePlayStaticResponse)tog.transform.GetSiblingIndex();
				}
			});
		}

		TogBought.onValueChanged.AddListener((value) => {
			MVRRegister.IsPremium = value;
		});
		TogRegistered.onValueChanged.AddListener((value) => {
			MVRRegister.IsRegistered = value;
		});
		TogPurchaseConsumable.onValueChanged.AddListener((value) => {
			Hack.UseConsumableItem = value;
		});

		Show(Root.activeSelf);
	}
	
}
