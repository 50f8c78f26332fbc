/*
 * Relays pause-menu button presses through a static event, handing subscribers the pressed Button
 * so they can tell buttons apart.
 */
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;

public class PauseScrene : MonoBehaviour
{
    public delegate void PauseButtonClick(Button btn);

    public static event PauseButtonClick onPausebuttonclick;
    public Text gpText;

    public void buttonClick(Button btn)
    {
        if (onPausebuttonclick != null)
            onPausebuttonclick(btn);
    }
}
