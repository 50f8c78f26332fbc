/*
 * Plays a click sound and hides its own object when the cross button is clicked.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {

    public void CrossButtonClicked()
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);


        this.gameObject.SetActive(false);



    }


}
