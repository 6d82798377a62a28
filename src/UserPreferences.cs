/*
 * Fills the static store links that RateUsScript reads. Awake stores "GT" in PlayerPrefs under
 * UserPref, reads it back and picks that case's link values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UserPreferences : MonoBehaviour
{
    [HideInInspector]
    public static string moreAppsLink = string.Empty, rateUsLink = string.Empty;

    string moreAppsLink_Android_GT = "https://store.example/developer/sample-studio";
    string rateUsLink_Android_GT = "https://store.example/developer/sample-studio";

    string moreAppsLink_iOS_GT = "https://store.example/developer/sample-studio";
    string rateUsLink_iOS_GT = "https://store.example/developer/sample-studio";

	// Use this for initialization
	void Awake ()
    {
        SetUserPreferences("GT");
        // Because the value was written just before this call, the switch always reaches the GT
        // case.
        SetStoreLinks(GetUserPreferences());
    }


   void SetUserPreferences(string _user)
    {
        PlayerPrefs.SetString("UserPref", _user);
    }

    string GetUserPreferences()
    {
        return PlayerPrefs.GetString("UserPref", string.Empty);
    }

    void SetStoreLinks(string _userPref)
    {
        // Any other value leaves both static links as empty strings.
        switch (_userPref)
        {
            case "GT":
                moreAppsLink = moreAppsLink_Android_GT;
                rateUsLink = rateUsLink_Android_GT;
                break;
        }
    }
}
