/*
 * Holds debug store-testing settings in PlayerPrefs: whether consumable items are used, and which
 * static Google Play test response to simulate. Each setter writes and saves at once, so the
 * values persist between sessions. The response enum's integer value indexes a table that maps it
 * to the matching test product id.
 */
using UnityEngine;

public class Hack : MonoBehaviour {

    /// <summary>
    /// Member order matters: each value's integer is the index into _googlePlayStaticProducts, and
    /// HackPopup maps purchase toggles onto these values by their order.
    /// </summary>
    public enum GooglePlayStaticResponse {
        None = 0, Purchased, Canceled, Refunded, Item_unabailable
    }

    public const string GoogleStaticItemPurchased = "android.test.purchased";
    public const string GoogleStaticItemCanceled = "android.test.canceled";
    public const string GoogleStaticItemRefunded = "android.test.refunded";
    public const string GoogleStaticItemUnavailable = "android.test.item_unavailable";

    private const string _prefsGoogleResponse = "_hack_google_response_";
    private const string _prefsUseConsumable = "_hack_use_consumable_";

    /// <summary>
    /// Ordered to match GooglePlayStaticResponse: None maps to the empty string, Purchased (1) to
    /// the purchased test id, and so on.
    /// </summary>
    private static string[] _googlePlayStaticProducts = new string[] {
        string.Empty,
        GoogleStaticItemPurchased,
        GoogleStaticItemCanceled,
        GoogleStaticItemRefunded,
        GoogleStaticItemUnavailable
    };

    public static bool UseConsumableItem {
        get {
            // Stored as an int; a missing key defaults to 0, which reads as false.
            return PlayerPrefs.GetInt(_prefsUseConsumable, 0) == 1;
        }
        set {
            PlayerPrefs.SetInt(_prefsUseConsumable, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static GooglePlayStaticResponse GooglePlayResponse {
        get {
            return (GooglePlayStaticResponse)PlayerPrefs.GetInt(_prefsGoogleResponse, (int)GooglePlayStaticResponse.None);
        }
        set {
            PlayerPrefs.SetInt(_prefsGoogleResponse, (int)value);
            PlayerPrefs.Save();
        }
    }

    public static string GooglePlayResponseItemId {
        get {
            return GetGooglePlayResponseItemId(GooglePlayResponse);
        }
    }

    public static string GetGooglePlayResponseItemId(GooglePlayStaticResponse response) {
        // Example: Refunded casts to 3, which selects GoogleStaticItemRefunded.
        string itemId = _googlePlayStaticProducts[(int)response];
        return itemId;
    }

}
