using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

/// <summary>
/// Consent is kept in PlayerPrefs. "showConsent" 1 means the player has answered, and "setConsent"
/// 1 means consent was given. GameAnalytics starts only when consent was given.
/// </summary>
public class ConsentScript : MonoBehaviour
{

    /// <summary>
    /// This is re implementation of consent script.
    /// Please set your privacy policy url in privacyPolicyLink array. Also set the respected brand variable in the inspector.
    /// Don't forgot to assign the appropriate sprite as per the player default language consent dialog button.
    /// Respected brand variable to assign:
    /// PELDERIX=0,
    /// NAG=1,
    /// TITAN=2,
    /// WPL=3,
    /// PLAY=4,
    /// TENLOGIX=5,
    /// VITAL=6,
    /// GAMEFEAST=7,
    /// IDS=8,
    /// GREAT_GAMES=9,
    /// GAME_KRAFT=10
    /// Examples: https://consoligames.in/documentation/consoli-ai#consentsetup
    /// </summary>

    public brand selectedBrand = brand.Pelderix;
    public string[] privacyPolicyLink;
    public GameObject dialog,NoDialog;
    public Sprite group1Dialog, group2Dialog,tenlogixDialog,theGameFeastDialog,pelderixDialog;
    public Sprite group1okButton, group2okButton, tenlogixokButton, GameFeastokButton,GssokButton;
    public Sprite group1privacyButton, group2privacyButton, tenlogixprivacyButton, gameFeastprivacyButton,GssprivacyButton;
    public Image bg,okButton,privacyButton,noButton;


    // Start is called before the first frame update

    void Start()
    {
        // This keeps the object alive across scene loads.
        DontDestroyOnLoad(this);
        // When "Coming_From_OtherScene" is 1, showing the dialog and starting the SDKs are
        // skipped. The flag is cleared below, so it skips only one Start.
        if (PlayerPrefs.GetInt("Coming_From_OtherScene", 0) == 0)
        {
            dialog.SetActive(showConsent());

            // If the player answered earlier, ads start from the stored choice without asking
            // again.
            if (!showConsent())
            {
                if (PlayerPrefs.GetInt("setConsent", 0) == 1)
                {
                    ConsoliAds.Instance.initialize(true);
                    Debug.Log("Consent Given as True");
                    GameAnalyticsSDK.GameAnalytics.Initialize();
                }
                else
                {
                    ConsoliAds.Instance.initialize(false);
                    Debug.Log("Consent Given as False");
                }
            }
            Debug.Log("Initailizing start called...");
        }
        // Styling runs even when the dialog stays hidden, so a later ShowConsentDialog shows the
        // branded dialog. GetHashCode on an enum gives its underlying int, e.g. Tenlogix gives 5.
        IntailizeDialog(selectedBrand.GetHashCode());
        if (PlayerPrefs.GetInt("Coming_From_OtherScene", 0) == 1)
        {
            PlayerPrefs.SetInt("Coming_From_OtherScene", 0);
        }


    }
    /// <summary>
    /// Set player Default dialog based on the brand
    /// You need to assign sprites based on the brand and Default language
    /// </summary>
    /// <param name="id"></param>
    private void IntailizeDialog(int id)
    {
        
        // Pelderix (0), Tenlogix (5) and GameFeast (7) have their own sprites. Titan, Wpl and Vital (2,
        // 3, 6) share group 2, and every other brand uses group 1. Only Pelderix switches noButton on
        // here; otherwise it keeps its scene state.
        switch (id)
        {
            case 0:
                bg.sprite = pelderixDialog;
                okButton.sprite = GssokButton;
                noButton.gameObject.SetActive(true);
                privacyButton.sprite = GssprivacyButton;
                // SetNativeSize resizes each Image to its new sprite's pixel size, so the sprite
                // art sets the layout.
                bg.SetNativeSize();
                okButton.SetNativeSize();
                privacyButton.SetNativeSize();
                break;
            case 5:
                bg.sprite = tenlogixDialog;
                okButton.sprite = tenlogixokButton;
                privacyButton.sprite = tenlogixprivacyButton;
                bg.SetNativeSize();
                okButton.SetNativeSize();
                privacyButton.SetNativeSize();
                break;
            case 7:
                bg.sprite = theGameFeastDialog;
                okButton.sprite = GameFeastokButton;
                privacyButton.sprite = gameFeastprivacyButton;
                bg.SetNativeSize();
                okButton.SetNativeSize();
                privacyButton.SetNativeSize();
                break;
            case 2:
            case 3:
            case 6:
                bg.sprite = group2Dialog;
                okButton.sprite = group2okButton;
                privacyButton.sprite = group2privacyButton;
                bg.SetNativeSize();
                okButton.SetNativeSize();
                privacyButton.SetNativeSize();
                break;
            default:
                bg.sprite = group1Dialog;
                okButton.sprite = group1okButton;
                privacyButton.sprite = group1privacyButton;
                bg.SetNativeSize();
                okButton.SetNativeSize();
                privacyButton.SetNativeSize();
                break;
        }
    }

    /// <summary>
    /// Attached to privacy Policy button
    /// </summary>
    public void openPrivacyPolicy()
    {
        // Opening the policy counts as answered, so the dialog is not shown automatically on the
        // next launch, while setConsent stays unchanged.
        PlayerPrefs.SetInt("showConsent", 1);
        // Links are indexed by the brand's int value, so GameFeast, for example, needs an array
        // length of at least 8.
        Application.OpenURL(privacyPolicyLink[selectedBrand.GetHashCode()]);
    }
    /// <summary>
    /// Call this Method in settings menu
    /// </summary>
    public void ShowConsentDialog()
    {
        dialog.SetActive(true);
    }
    /// <summary>
    /// Settings are updated accordingly and yes button is attached 
    /// </summary>
    public void Yes()
    {
        dialog.SetActive(false);
        NoDialog.SetActive(false);
        PlayerPrefs.SetInt("showConsent", 1);
        PlayerPrefs.SetInt("setConsent", 1);
        Debug.Log("Consent: Yes pressed Consent Given " + PlayerPrefs.GetInt("setConsent", 0));

        ConsoliAds.Instance.initialize(true);
        GameAnalyticsSDK.GameAnalytics.Initialize();
        ConsoliPELDERIXUtills.log("ConsentYES");
    }
    /// <summary>
    /// Settings are updated accordingly and no button is attached.
    /// </summary>
    public void No()
    {
        dialog.SetActive(false);
        // No starts no SDK. It opens NoDialog, whose Decline finishes the refusal and starts ads
        // with false.
        NoDialog.SetActive(true);
        PlayerPrefs.SetInt("showConsent", 1);
        PlayerPrefs.SetInt("setConsent", 0);
        Debug.Log("Consent: No pressed Consent Given " + PlayerPrefs.GetInt("setConsent", 0));
    }
    /// <summary>
    /// Settings are updated accordingly and decline is attached to decline dialog in No button
    /// </summary>
    public void Decline()
    {
        dialog.SetActive(false);
        NoDialog.SetActive(false);
        // showConsent is not set here because No already set it.
        PlayerPrefs.SetInt("setConsent", 0);
        Debug.Log("Consent: Decline pressed Consent Given " + PlayerPrefs.GetInt("setConsent", 0));
        ConsoliAds.Instance.initialize(false);
        
    }
    /// <summary>
    /// This returns true until Yes or No is pressed or the privacy policy is opened.
    /// </summary>
    public static bool showConsent()
    {
        if (PlayerPrefs.GetInt("showConsent", 0) == 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// This returns false unless Yes was pressed, including when nothing is stored yet.
    /// </summary>
    public static bool getuserconsent()
    {
        if (PlayerPrefs.GetInt("setConsent", 0) == 0)
        {
            //int non-personalized Ad
            return false;
        }
        return true;
    }

    private void OnApplicationQuit()
    {
        // Clearing the flag means the next launch runs the normal consent path.
        if (PlayerPrefs.GetInt("Coming_From_OtherScene", 0) == 1)
        {
            PlayerPrefs.SetInt("Coming_From_OtherScene", 0);
        }
    }

    /// <summary>
    /// Brand order matters: the int values are the switch cases and the privacyPolicyLink indexes,
    /// so new brands go at the end.
    /// </summary>
    [System.Serializable]
    public enum brand
    {
        Pelderix,
        Nag,
        Titan,
        Wpl,
        Play,
        Tenlogix,
        Vital,
        GameFeast,
        Ids,
        GreatGames,
        GameKraft
    }
}
