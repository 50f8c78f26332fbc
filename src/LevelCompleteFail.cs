using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SingleSceneTemplate;

public class LevelCompleteFail : MonoBehaviour
{
    public Text txt_xp;
    public Text txt_coins;
    public Text txt_failHint;

    public delegate void LevelEndButtonEvent(Button btn);
    public static event LevelEndButtonEvent OnLevelEndBtnEvent;

    public void showLevelComplete()
    {
        SoundManager.PlayFX(SoundManager.FX.LevelComplete);
        // Rewards come from EconomyManager arrays indexed by the current level number, and each
        // call adds them to the totals again.
        txt_xp.text = EconomyManager._xpArr[SessionManager.currentLevelNumber].ToString();
        txt_coins.text = EconomyManager._coinsArr[SessionManager.currentLevelNumber].ToString();
        HeaderFooter.Instance.TotalCoins += EconomyManager._coinsArr[SessionManager.currentLevelNumber];
        HeaderFooter.Instance.TotalXps += EconomyManager._xpArr[SessionManager.currentLevelNumber];
        HeaderFooter.Instance.TotalKills += EconomyManager._killCountArr[SessionManager.currentLevelNumber];
        // Progress advances only when the furthest unlocked level is the one completed. Replaying
        // an earlier level leaves it alone. For example, with 4 unlocked, completing level 4
        // stores 5. It stops at the last level.
        if (SessionManager.currentLevelNumber == PlayerPrefs.GetInt(Constants.levelsUnlocked, 0)){
            PlayerPrefs.SetInt(Constants.levelsUnlocked, Mathf.Min(SessionManager.currentLevelNumber+1, SessionManager.totalLevels - 1));
        }

    }
    public void showLevelFail()
    {
        SoundManager.PlayFX(SoundManager.FX.LevelFail);
    }

    public void LevelCompleteFail_ButtonAction(Button btn)
    {
        if(OnLevelEndBtnEvent != null)
        {
            OnLevelEndBtnEvent(btn);
        }
    }
}
