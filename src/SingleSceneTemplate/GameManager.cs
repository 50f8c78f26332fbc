/*
 * Switches between the screens of the menu scene. SessionManager.screenNo holds the current
 * screen, and ShowScreen activates that screen's object plus the matching header and footer
 * children. Each menu's button handler either changes screenNo and calls ShowScreen again, or
 * leaves the scene. Handlers are added in OnEnable and removed in OnDisable, so the static button
 * events reach only an enabled manager. Gameplay starts by setting
 * SessionManager.loadingSceneIndex and then loading the loading scene, and the gameplay button,
 * restart and home events also load the loading scene.
 */
using SingleSceneTemplate;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


namespace SingleSceneTemplate
{
    public class GameManager : MonoBehaviour
    {

        public MainMenu _mainMenuObj;
        public GameObject _mainMenuOverlay;
        public LevelSelection _levelSelectionObj;
        public Store _storeObj;
        public AboutUS _aboutUS;
        public GamePlayManager _gamePlayManagerObj;

        /// <summary>
        /// Child i of each transform belongs to screenNo i, so each needs at least four children.
        /// </summary>
        public Transform _screenSpecificHeader, _screenSpecificFooter;
        void OnEnable()
        {
            MainMenu.onMMbuttonclick += MainMenu_onMMbuttonclick;
            LevelSelection.onLSbuttonclick += LevelSelection_onLSbuttonclick;
            Store.onSTbuttonclick += Store_onSTbuttonclick;
            AboutUS.onAUbuttonclick += AboutUS_onAUbuttonclick;

            GamePlayManager.OnGamePlayBtnEvent += GamePlayManager_OnGamePlayBtnEvent;
            GamePlayManager.OnRestartEvent += GamePlayManager_OnRestartEvent;
            GamePlayManager.OnHomeBtnEvent += GamePlayManager_OnHomeBtnEvent;
        }

        void OnDisable()
        {
            MainMenu.onMMbuttonclick -= MainMenu_onMMbuttonclick;
            LevelSelection.onLSbuttonclick -= LevelSelection_onLSbuttonclick;
            Store.onSTbuttonclick -= Store_onSTbuttonclick;
            AboutUS.onAUbuttonclick -= AboutUS_onAUbuttonclick;

            GamePlayManager.OnGamePlayBtnEvent -= GamePlayManager_OnGamePlayBtnEvent;
            GamePlayManager.OnRestartEvent -= GamePlayManager_OnRestartEvent;
            GamePlayManager.OnHomeBtnEvent -= GamePlayManager_OnHomeBtnEvent;
        }

        /// <summary>
        /// Stops the loading music before Start begins the main menu music.
        /// </summary>
        void Awake()
        {
            SoundManager.SetMusic(SoundManager.Music.Loading, SoundManager.MusicState.Stop);
        }

        // Use this for initialization
        void Start()
        {
            // Sets normal game speed whatever timeScale held before this scene loaded.
            Time.timeScale = 1;
            SoundManager.SetMusic(SoundManager.Music.MainMenu, SoundManager.MusicState.Play);

            
            // screenNo is static, so it survives scene loads, and the scene reopens on the screen
            // it holds.
            ShowScreen();
        }

        void ShowScreen()
        {
            // Header and footer children are all cleared before child screenNo is enabled. A
            // screenNo outside 0 to 3 changes nothing.
            switch (SessionManager.screenNo)
            {
                case 0://MainMenu
                    _aboutUS.gameObject.SetActive(false);
                    _levelSelectionObj.gameObject.SetActive(false);
                    _mainMenuObj.gameObject.SetActive(true);
                    _mainMenuOverlay.SetActive(true);
                    DisableAllSpecificScreenHeaderFooter();
                    _screenSpecificHeader.GetChild(0).gameObject.SetActive(true);
                    _screenSpecificFooter.GetChild(0).gameObject.SetActive(true);
                    break;
                case 1://chapterSelection
                    _mainMenuObj.gameObject.SetActive(false);
                    _mainMenuOverlay.SetActive(false);
                    _storeObj.gameObject.SetActive(false);
                    _levelSelectionObj.gameObject.SetActive(true);
                    DisableAllSpecificScreenHeaderFooter();
                    _screenSpecificHeader.GetChild(1).gameObject.SetActive(true);
                    _screenSpecificFooter.GetChild(1).gameObject.SetActive(true);
                    break;
                case 2://Store
                    _levelSelectionObj.gameObject.SetActive(false);
                    _storeObj.gameObject.SetActive(true);
                    DisableAllSpecificScreenHeaderFooter();
                    _screenSpecificHeader.GetChild(2).gameObject.SetActive(true);
                    _screenSpecificFooter.GetChild(2).gameObject.SetActive(true);
                    break;
                case 3://AboutUs
                    _aboutUS.gameObject.SetActive(true);
                    DisableAllSpecificScreenHeaderFooter();
                    _screenSpecificHeader.GetChild(3).gameObject.SetActive(true);
                    _screenSpecificFooter.GetChild(3).gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Hides every child of both transforms, whatever their count, so ShowScreen can then
        /// enable one of each.
        /// </summary>
        void DisableAllSpecificScreenHeaderFooter()
        {
            for(int i=0;i< _screenSpecificHeader.childCount; i++)
                _screenSpecificHeader.GetChild(i).gameObject.SetActive(false);
            for (int i = 0; i < _screenSpecificFooter.childCount; i++)
                _screenSpecificFooter.GetChild(i).gameObject.SetActive(false);
        }

        #region Handle Button Clicks of MainMenu, ChapterSelection ,Store,AboutUs

        /// <summary>
        /// 0 opens levels, 1 opens About Us, 2 shows achievements and 3 shows leaderboards. Other
        /// indices only play the click.
        /// </summary>
        private void MainMenu_onMMbuttonclick(int index)
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);
            switch (index)
            {
                case 0:
                    SessionManager.screenNo = (int)(HeaderFooter.ScreenEnum.Levels);
                    ShowScreen();
                    break;
                case 1:
                    SessionManager.screenNo = (int)(HeaderFooter.ScreenEnum.AboutUs);
                    ShowScreen();
                    break;
                case 2:
                    PELDERIXAdSdkHelper.ShowAchievements();
                    break;
                case 3:
                    PELDERIXAdSdkHelper.ShowLeaderboards();
                    break;
              
            }
        }

        /// <summary>
        /// 0 shows ad placement 5, stores GamePlayScene as the scene to load, then loads the
        /// loading scene by its enum name. That name must match a scene in the build.
        /// </summary>
        private void LevelSelection_onLSbuttonclick(int index)
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);
            switch (index)
            {
                case 0:
                    PELDERIXAdSdkHelper.ShowAd(5);

                    SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GamePlayScene;
                    SceneManager.LoadScene(Constants.SceneNameEnum.LoadingScene.ToString());
                    break;
                case 1:
                    SessionManager.screenNo = (int)(HeaderFooter.ScreenEnum.Store);
                    ShowScreen();
                    break;
                case 2:
                    SessionManager.screenNo = (int)(HeaderFooter.ScreenEnum.MainMenu);
                    ShowScreen();
                    break;
            }
        }

        /// <summary>
        /// 0 starts gameplay like level selection but shows no ad. 1 shows the store again, and 2
        /// returns to levels.
        /// </summary>
        private void Store_onSTbuttonclick(int index)
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);
            switch (index)
            {
                case 0:
                    SessionManager.loadingSceneIndex = Constants.SceneNameEnum.GamePlayScene;
                    SceneManager.LoadScene(Constants.SceneNameEnum.LoadingScene.ToString());

                    break;
                case 1:
                    SessionManager.screenNo = (int)(HeaderFooter.ScreenEnum.Store);
                    ShowScreen();
                    break;
                case 2:
                    SessionManager.screenNo = (int)(HeaderFooter.ScreenEnum.Levels);
                    ShowScreen();
                    break;
               
            }
    

        }

        /// <summary>
        /// 0 opens the more-apps page; 1 returns to the main menu.
        /// </summary>
        private void AboutUS_onAUbuttonclick(int index)
        {
            SoundManager.PlayFX(SoundManager.FX.ButtonClick);
            switch (index)
            {
                case 0:
                    PELDERIXAdSdkHelper.MoreApps();
                    break;
                case 1:
                    SessionManager.screenNo = (int)(HeaderFooter.ScreenEnum.MainMenu);
                    ShowScreen();
                    break;
              
            }
        }

        #endregion

        /// <summary>
        /// The retry, home and next tags each load the loading scene asynchronously, and
        /// loadingSceneIndex is not changed here. A button with none of these tags does nothing.
        /// </summary>
        private void GamePlayManager_OnGamePlayBtnEvent(Button btn)
        {
            if (btn.CompareTag(Constants.TAG_BTN_LVLEND_RETRY))
            {
                SceneManager.LoadSceneAsync(Constants.SceneNameEnum.LoadingScene.ToString());
            }
            else if (btn.CompareTag(Constants.TAG_BTN_LVLEND_HOME))
            {
                SceneManager.LoadSceneAsync(Constants.SceneNameEnum.LoadingScene.ToString());
            }
            else if (btn.CompareTag(Constants.TAG_BTN_LVLEND_NEXT))
            {
                SceneManager.LoadSceneAsync(Constants.SceneNameEnum.LoadingScene.ToString());
            }
        }

        /// <summary>
        /// Loads the loading scene asynchronously and leaves loadingSceneIndex as it is, as the
        /// home handler below also does.
        /// </summary>
        private void GamePlayManager_OnRestartEvent()
        {
            SceneManager.LoadSceneAsync(Constants.SceneNameEnum.LoadingScene.ToString());
        }

        private void GamePlayManager_OnHomeBtnEvent()
        {
            SceneManager.LoadSceneAsync(Constants.SceneNameEnum.LoadingScene.ToString());
        }

    }
}
