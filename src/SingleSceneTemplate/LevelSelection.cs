/*
 * Drives the chapter and level selection screen. Progress is the levelsUnlocked PlayerPrefs value,
 * the index of the furthest playable level; levels form chapters of noOfLevelsInChapter, so level
 * i is in chapter i / noOfLevelsInChapter. OnEnable restores the open chapter, then UnlockLevels
 * sets lock and highlight overlays and UnlockChapter plays a stamp when a new chapter is reached.
 * Chapter and level clicks move selection markers, show rewards and the recommended weapon and set
 * SessionManager.currentLevelNumber; buttons reach subscribers through onLSbuttonclick. A rewarded
 * video unlocks one more level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SingleSceneTemplate
{
    public class LevelSelection : MonoBehaviour
    {
        public delegate void LSButtonClick (int index);
        public static event LSButtonClick onLSbuttonclick;

        public Transform chaptersScrollView;
        public Transform chaptersTransform;
        public Transform levelsTransform;
        public Transform levelsInfo;
        public Transform recommendedWeapon;

        public GameObject chapterLocked;
        public GameObject levelLocked;
        public GameObject recommendedGun;

        public Button playButton;
        public GameObject unlockAllButton;
        public Text xpText;
        public Text coinsText;

        /// <summary>
        /// -1 means nothing is selected; previousLevelClicked holds a position within the open
        /// chapter, not a global level number.
        /// </summary>
        public int previousChapterClicked = -1;
        public int previousLevelClicked = -1;
        public int noOfChapters;
        public int noOfLevelsInChapter;

        /// <summary>
        /// Cached copy of levelsUnlocked taken in OnEnable and advanced by UnlockThisLevel.
        /// </summary>
        public int lastUnlockedLevel = -1;

        public Transform[] chaptersData;
        public Transform[] levelsData;

        public int chapterToBeUnlocked;

        /// <summary>
        /// Anchored positions for the chapter strip, one per chapter, indexed by chapter number.
        /// </summary>
        public Vector2[] posz;

        void OnEnable ()
        {
            // Subscribed only while enabled and removed in OnDisable, so UnlockThisLevel runs only
            // for videos that finish while this screen is active.
            ConsoliAds.onRewardedVideoAdShownEvent += UnlockThisLevel;

            lastUnlockedLevel = PlayerPrefs.GetInt (Constants.levelsUnlocked, 0);
            // When this flag is set, the screen opens straight onto the chapter holding the
            // furthest unlocked level; with 5 levels per chapter and level 7 unlocked, chapter 1
            // is opened and the strip scrolls to posz[1]. Clearing the flag stops later enables
            // from repeating this.
            if (SessionManager.shouldEnableLevelSelection) {
                previousChapterClicked = PlayerPrefs.GetInt(Constants.levelsUnlocked, 0) / noOfLevelsInChapter;
                levelsTransform.gameObject.SetActive (true);
                levelsInfo.gameObject.SetActive(true);
                levelsTransform.GetChild (previousChapterClicked).gameObject.SetActive (true);

                chapterToBeUnlocked = lastUnlockedLevel / noOfLevelsInChapter;
                chaptersTransform.GetComponent<RectTransform> ().anchoredPosition = posz [chapterToBeUnlocked];
                SessionManager.shouldEnableLevelSelection = false;

            }

            // previousChapterClicked keeps its value across enables, so the strip animation plays
            // whenever a chapter is already open.
            if (previousChapterClicked != -1) {
                chaptersScrollView.GetComponent<Animation> ().Play ();
            }
            UnlockLevels ();
            UnlockChapter ();
        }

        void OnDisable()
        {
            ConsoliAds.onRewardedVideoAdShownEvent -= UnlockThisLevel;
        }

        public void UnlockLevels()
        {
            // j counts chapters in step with i, so chaptersData needs one entry per started
            // chapter; 12 levels of 5 give i = 0, 5, 10 and j = 0, 1, 2.
            int j = 0;
            // Chapter j starts at level noOfLevelsInChapter*j. Its child 1 is the overlay shown
            // while that first level is still locked.
            for (int i = 0; i < SessionManager.totalLevels; i += noOfLevelsInChapter) {
                if (i <= PlayerPrefs.GetInt (Constants.levelsUnlocked, 0)) {
                    chaptersData [j].GetChild (1).gameObject.SetActive (false);
                } else {
                    chaptersData [j].GetChild (1).gameObject.SetActive (true);
                }
                j += 1;
            }

            // Per level, child 2 is the lock overlay, child 0 the animated marker on the furthest
            // unlocked level, and child 1 is shown on every level before it; levelsData needs at
            // least totalLevels entries.
            for (int i = 0; i < SessionManager.totalLevels; i++) {
                if (i <= PlayerPrefs.GetInt (Constants.levelsUnlocked, 0)) {
                    levelsData [i].GetChild (2).gameObject.SetActive (false);
                    if (i == PlayerPrefs.GetInt (Constants.levelsUnlocked, 0)) {
                        levelsData [i].GetChild (0).gameObject.SetActive (true);
                        levelsData [i].GetChild (0).GetComponent<Animation> ().Play ();
                    } else if (i < PlayerPrefs.GetInt (Constants.levelsUnlocked, 0)) {
                        levelsData [i].GetChild (1).gameObject.SetActive (true);
                        levelsData [i].GetChild (0).gameObject.SetActive (false);
                    }
                } else {
                    levelsData [i].GetChild (2).gameObject.SetActive (true);
                }
            }
        }
        /// <summary>
        /// Acts only when the furthest unlocked level is a chapter's first level and that chapter's
        /// chapterUnlocked key, suffixed with its number, is still 0; chapter 0 is skipped. With 5
        /// per chapter and level 10 unlocked, chapter 2 shows its overlays, reports its achievement
        /// and scrolls into view. The key is set by HideStamp only after its wait.
        /// </summary>
        void UnlockChapter()
        {
            if (lastUnlockedLevel % noOfLevelsInChapter == 0) {
                chapterToBeUnlocked = lastUnlockedLevel / noOfLevelsInChapter;
                if (chapterToBeUnlocked != 0 && PlayerPrefs.GetInt (Constants.chapterUnlocked + chapterToBeUnlocked.ToString (), 0) == 0) {
                    chaptersData [chapterToBeUnlocked].GetChild (1).gameObject.SetActive (true);
                    chaptersData [chapterToBeUnlocked].GetChild (2).gameObject.SetActive (true);
                    CheckToUnlockAchievement ();
                    StartCoroutine (HideStamp ());
                }
            }
        }

        /// <summary>
        /// Reaching chapter index k means the k-th chapter was cleared, so index 1 reports
        /// ClearChapter1; indices outside 1 to 6 report nothing.
        /// </summary>
        void CheckToUnlockAchievement()
        {
            Debug.Log ("Cleared Chapter" + chapterToBeUnlocked);
            if (chapterToBeUnlocked == 1) {
                PELDERIXAdSdkHelper.UnlockAchievement (Constants.GetAchievementID(Constants.AchievementID.ClearChapter1));
            } else if (chapterToBeUnlocked == 2) {
                PELDERIXAdSdkHelper.UnlockAchievement (Constants.GetAchievementID(Constants.AchievementID.ClearChapter2));
            } else if (chapterToBeUnlocked == 3) {
                PELDERIXAdSdkHelper.UnlockAchievement (Constants.GetAchievementID(Constants.AchievementID.ClearChapter3));
            } else if (chapterToBeUnlocked == 4) {
                PELDERIXAdSdkHelper.UnlockAchievement (Constants.GetAchievementID(Constants.AchievementID.ClearChapter4));
            } else if (chapterToBeUnlocked == 5) {
                PELDERIXAdSdkHelper.UnlockAchievement (Constants.GetAchievementID(Constants.AchievementID.ClearChapter5));
            } else if (chapterToBeUnlocked == 6) {
                PELDERIXAdSdkHelper.UnlockAchievement (Constants.GetAchievementID(Constants.AchievementID.ClearChapter6));
            }
        }

        /// <summary>
        /// Scrolls to the new chapter, waits one second of scaled time, then records the chapter as
        /// unlocked and hides both overlays.
        /// </summary>
        IEnumerator HideStamp()
        {
            chaptersTransform.GetComponent<RectTransform> ().anchoredPosition = posz[chapterToBeUnlocked];
            yield return new WaitForSeconds (1f);
            if (PlayerPrefs.GetInt(Constants.chapterUnlocked + chapterToBeUnlocked.ToString(),0) == 0) {
                PlayerPrefs.SetInt (Constants.chapterUnlocked + chapterToBeUnlocked.ToString (), 1);
                chaptersData [chapterToBeUnlocked].GetChild (1).gameObject.SetActive (false);
                chaptersData [chapterToBeUnlocked].GetChild (2).gameObject.SetActive (false);
            }
        }

        /// <summary>
        /// Index 0 is play: if the selected gun index is below the level's recommended weapon, the
        /// recommended-gun dialog opens and nothing is forwarded. Index 1 closes that dialog and is
        /// still forwarded; other indices go straight to subscribers.
        /// </summary>
        public void buttonClick(int index)
        {
            if (index == 0) {
                if (SessionManager.currentSelectedGunIndex < EconomyManager._recommendedWeaponArr [SessionManager.currentLevelNumber]) {
                    SoundManager.PlayFX(SoundManager.FX.ButtonClick);
                    recommendedGun.SetActive (true);
                    return;
                }
            } else if (index == 1) {
                recommendedGun.SetActive (false);
            }

            if(onLSbuttonclick != null)
            {
                onLSbuttonclick(index);
            }
        }

        /// <summary>
        /// index times noOfLevelsInChapter is the chapter's first level, which must be unlocked for
        /// the chapter to open. Clicking the open chapter again does nothing. Switching chapters
        /// clears the level selection, rewards, recommended weapon and play button, since a level
        /// must be picked again.
        /// </summary>
        public void ChapterClicked(int index)
        {
            int chapterIndex = index * noOfLevelsInChapter;
            if (previousChapterClicked == index) return;

            if (chapterIndex <= PlayerPrefs.GetInt(Constants.levelsUnlocked,0)) {
                SoundManager.PlayFX(SoundManager.FX.ButtonClick);
                if (previousChapterClicked != -1 && previousLevelClicked != -1) {
                    // The old chapter's selected-level marker is hidden before
                    // previousLevelClicked is reset, while both indices still point at it.
                    levelsTransform.GetChild (previousChapterClicked).GetChild (previousLevelClicked).GetChild (0).gameObject.SetActive (false);
                }

                previousLevelClicked = -1;

                HideRecommendedGuns ();
                xpText.text = string.Empty;
                coinsText.text = string.Empty;
                playButton.interactable = false;

                // Only the first chapter opened plays the strip animation and reveals the level
                // panels.
                if (previousChapterClicked == -1) {
                    chaptersScrollView.GetComponent<Animation> ().Play ();
                    levelsTransform.gameObject.SetActive (true);
                    levelsInfo.gameObject.SetActive (true);
                }

                chaptersTransform.GetChild (index).GetChild(0).gameObject.SetActive (true);
                levelsTransform.GetChild (index).gameObject.SetActive (true);

                if (previousChapterClicked != -1) {
                    chaptersTransform.GetChild (previousChapterClicked).GetChild (0).gameObject.SetActive (false);
                    levelsTransform.GetChild (previousChapterClicked).gameObject.SetActive (false);
                }

                previousChapterClicked = index;
            } else {
                chapterLocked.SetActive (true);
            }
        }

        public void WatchVideoClicked()
        {
            ConsoliPELDERIXUtills.showRewardedVideo ();
        }

        /// <summary>
        /// Rewarded-video handler: closes the locked dialog, increments lastUnlockedLevel in place
        /// and stores it, so progress moves by exactly one level, then refreshes overlays and the
        /// chapter stamp.
        /// </summary>
        public void UnlockThisLevel()
        {
            LevelLockedOkClicked ();
            PlayerPrefs.SetInt (Constants.levelsUnlocked, lastUnlockedLevel += 1);
            UnlockLevels ();
            UnlockChapter ();
        }

        /// <summary>
        /// index is the global level number and levelIndex its position inside the open chapter,
        /// used to reach its marker; with 5 per chapter, level 7 is child 2 of chapter 1. Comparing
        /// positions alone is enough because changing chapter resets previousLevelClicked.
        /// </summary>
        public void LevelClicked(int index)
        {
            int levelIndex = index % noOfLevelsInChapter;
            if (previousLevelClicked == levelIndex) return;

            if (index <= PlayerPrefs.GetInt(Constants.levelsUnlocked,0)) {
                SoundManager.PlayFX(SoundManager.FX.ButtonClick);
                levelsTransform.GetChild (previousChapterClicked).GetChild (levelIndex).GetChild (0).gameObject.SetActive (true);
                if (previousLevelClicked != -1) {
                    levelsTransform.GetChild (previousChapterClicked).GetChild (previousLevelClicked).GetChild (0).gameObject.SetActive (false);
                }
                // Hiding the previous selection may have hidden child 0 of the furthest unlocked
                // level, which is also its animated marker, so this turns it back on.
                KeepAnimatingLastUnlockedLevel ();
                HideRecommendedGuns ();
                xpText.text = EconomyManager._xpArr [index].ToString ();
                coinsText.text = EconomyManager._coinsArr [index].ToString ();
                // Recommended weapon numbers start at 1, hence the minus one for the child index.
                recommendedWeapon.GetChild (EconomyManager._recommendedWeaponArr [index] - 1).gameObject.SetActive (true);
                previousLevelClicked = levelIndex;
                SessionManager.currentLevelNumber = index;
                playButton.interactable = true;
            } else {
                levelLocked.SetActive (true);
            }
        }

        /// <summary>
        /// Forwards 0 directly, without the recommended-weapon check that buttonClick applies.
        /// </summary>
        public void PlayClicked()
        {
            if (onLSbuttonclick != null) {
                onLSbuttonclick (0);
            }
        }

        void HideRecommendedGuns()
        {
            for (int i = 0; i < recommendedWeapon.childCount; i++) {
                recommendedWeapon.GetChild (i).gameObject.SetActive (false);
            }
        }

        /// <summary>
        /// lastUnlockedLevel must be a valid levelsData index; it is set in OnEnable.
        /// </summary>
        void KeepAnimatingLastUnlockedLevel()
        {
            levelsData [lastUnlockedLevel].GetChild (0).gameObject.SetActive (true);
            levelsData [lastUnlockedLevel].GetChild (0).GetComponent<Animation> ().Play ();
        }

        public void LevelLockedOkClicked()
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);
            levelLocked.SetActive(false);
        }

        public void ChapterLockedOkClicked()
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);
            chapterLocked.SetActive(false);
        }

        /// <summary>
        /// Stores the last level index as the furthest unlocked, hides the unlock-all button and
        /// refreshes the level and chapter overlays.
        /// </summary>
        public void OnUnlockAllLevelsPurchased()
        {
            PlayerPrefs.SetInt (Constants.levelsUnlocked, SessionManager.totalLevels-1);
            unlockAllButton.SetActive(false);
            UnlockLevels();
        }
    }
}
