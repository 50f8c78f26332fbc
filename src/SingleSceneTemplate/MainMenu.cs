/*
 * Runs the main menu: on the very first run it plays the daily bonus button animation, and it
 * counts menu visits to show the rate dialog every third visit until the rateUs key is set. Escape
 * opens an exit ad unless the about or rate dialog is open. Buttons are forwarded by index through
 * a static event; MainMenuLive does the same through its own separate event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace SingleSceneTemplate
{
    public class MainMenu : MonoBehaviour
    {
        public delegate void MMButtonClick (int index);
        public static event MMButtonClick onMMbuttonclick;

        public GameObject aboutUs;
        public GameObject rateUs;
        public GameObject dailyBonusButton;

        void OnEnable ()
        {
            if (PlayerPrefs.GetInt (Constants.isFirstTime, 0) == 0) {
                dailyBonusButton.GetComponent<Animation> ().Play ();
                PlayerPrefs.SetInt (Constants.isFirstTime, 1);
            }
            if (PlayerPrefs.GetInt (Constants.rateUs, 0) == 0) {
                // rateCount starts at 1 and rises by one per visit, so the dialog appears on the
                // 3rd, 6th, 9th visit and so on.
                if (PlayerPrefs.GetInt (Constants.rateCount, 1) % 3 == 0) {
                    rateUs.SetActive (true);
                }
                PlayerPrefs.SetInt (Constants.rateCount, PlayerPrefs.GetInt (Constants.rateCount, 1) + 1);
            }
        }

        void OnDisable ()
        {
        }

        void HandleConnectSuccess ()
        {
            Debug.Log ("TapJoy Connect Success!");
        }

        void HandleConnectFailure ()
        {
            Debug.Log ("TapJoy Connect Failed!");
        }

        bool once;
        void Update ()
        {
            // GetKey stays true while the key is held, so once blocks repeats until EnableOnce
            // clears it one second later.
            if (Input.GetKey (KeyCode.Escape) && !once && !aboutUs.activeInHierarchy && !rateUs.activeInHierarchy) {
                once = true;
                ConsoliPELDERIXUtills.showExitAd ();
                StartCoroutine (EnableOnce ());
            }
        }

        IEnumerator EnableOnce ()
        {
            yield return new WaitForSeconds (1f);
            once = false;
        }

        public void buttonClick(int index)
        {
            if(onMMbuttonclick != null)
            {
                onMMbuttonclick(index);
            }
        }
    }

    public class MainMenuLive : MonoBehaviour
    {
        public delegate void MMButtonClick (int index);
        public static event MMButtonClick onMMbuttonclick;

        public void buttonClick(int index)
        {
            if(onMMbuttonclick != null)
            {
                onMMbuttonclick(index);
            }
        }
    }
}
