/*
 * Shows an objective text with its coin and XP rewards, read from _dataModel each time the screen
 * is enabled, and forwards button presses through a static event. The model must be assigned
 * before the screen is enabled.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ObjectiveScreenModel
{
    public string objectiveTxt;
    public int rewardXP;
    public int coins;
}

public class ObjectiveScreen : MonoBehaviour
{
    public delegate void ObjctvButtonClick(Button btn);
    public static event ObjctvButtonClick onOBJbuttonclick;

    public Text objectiveText;
    public Text coinsText;
    public Text xpText;

    public ObjectiveScreenModel _dataModel;

    void OnEnable ()
    {
        objectiveText.text = _dataModel.objectiveTxt;
        coinsText.text = _dataModel.coins.ToString ();
        xpText.text = _dataModel.rewardXP.ToString ();
    }

    public void buttonClick(Button btn)
    {
        if(onOBJbuttonclick != null)
        {
            onOBJbuttonclick(btn);
        }
    }
}
