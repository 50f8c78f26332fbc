/*
 * Keeps the player's coin, XP and kill totals in PlayerPrefs, shows coins and XP in two labels,
 * and opens the settings and coin dialogs from header buttons. Each total has a public backing
 * field and a property whose setter writes PlayerPrefs, saves at once and refreshes its label, so
 * other code should change totals through the properties. OnEnable makes the first enabled
 * instance the shared Instance and reloads all three totals, which also fills the labels.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using SingleSceneTemplate;

public class HeaderFooter : MonoBehaviour
{
    /// <summary>
    /// Screen numbers as GameManager.ShowScreen reads them from SessionManager.screenNo.
    /// </summary>
    public enum ScreenEnum
    {
        MainMenu, Levels, Store, AboutUs
    }

    public Text coinsText;
    public Text xpText;

    public GameObject settings;
    public GameObject coinDialog;

    public int totalCoins;
    public int TotalCoins
    {
        get
        {
            return totalCoins;
        }
        set
        {
            totalCoins = value;

            PlayerPrefs.SetInt(Constants.coins, value);
            PlayerPrefs.Save();
            // Reads back through the getter, so the label shows exactly the value just stored.
            coinsText.text = TotalCoins.ToString();
        }
    }

    public int totalXPs;
    public int TotalXps
    {
        get
        {
            return totalXPs;
        }
        set
        {
            totalXPs = value;

            PlayerPrefs.SetInt(Constants.xp, value);
            PlayerPrefs.Save();
            xpText.text = TotalXps.ToString();
        }
    }

    public int totalKills;
    public int TotalKills
    {
        get
        {
            return totalKills;
        }
        set
        {
            totalKills = value;

            PlayerPrefs.SetInt(Constants.kills, value);
            PlayerPrefs.Save();
        }
    }

    public static HeaderFooter Instance;

    void OnEnable ()
    {
        // Only the first instance to enable becomes Instance; a later one keeps the existing
        // reference but still loads and shows the totals itself.
        if(Instance == null)
        {
            Instance = this;
        }

        TotalCoins = PlayerPrefs.GetInt(Constants.coins, 0);
        TotalXps = PlayerPrefs.GetInt(Constants.xp, 0);
        TotalKills = PlayerPrefs.GetInt(Constants.kills, 0);
    }

    public void SettingsButtonClicked()
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);
        settings.SetActive(true);
    }

    public void MoreCashButtonClicked()
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);
        coinDialog.SetActive(true);
    }
}
