/*
 * Runs a loading screen: on first launch it plays a full-screen intro movie, starts the loading
 * music, then loads the scene chosen by SessionManager.loadingSceneIndex in the background. While
 * loading, LoadBackgrounds runs every two seconds to cross-fade to a newly picked random
 * background. Scene activation is held back for a fixed nine seconds, so the loader shows at least
 * that long even when loading finishes sooner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour
{
    public GameObject[] LoadingImages;

    int lastBgIndex;

    void Start()
    {
        // Resets timeScale because WaitForSeconds below uses scaled time and would stall if the
        // game had been slowed or paused.
        Time.timeScale = 1f;

        if (SessionManager.isFirstLaunch) {
            Handheld.PlayFullScreenMovie ("PelderixSplash.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
            SessionManager.isFirstLaunch = false;
        }

        SoundManager.SetMusic(SoundManager.Music.Loading, SoundManager.MusicState.Play);
        StartCoroutine(LoadScene());
    }

    public void OnUpdateItween (float value)
    {
    }

    public void LoadBackgrounds()
    {
        for (int i = 0; i < 20; i++) {
            int random = Random.Range (0, LoadingImages.Length);
            // Rerolls until the pick differs from the current image, so the check below passes and
            // the loop breaks on its first pass.
            while (lastBgIndex == random) {
                random = Random.Range (0, LoadingImages.Length);
            }

            if (random != lastBgIndex) {
                // Fades the new pick's alpha to 0 and the previous image's toward 2, over two
                // seconds of unscaled time.
                LoadingImages [random].GetComponent<Image>().CrossFadeAlpha (0f, 2f, true);
                LoadingImages [lastBgIndex].GetComponent<Image>().CrossFadeAlpha (2f, 2f, true);
                lastBgIndex = random;
                break;
            }
        }
    }

    IEnumerator LoadScene()
    {
        string sceneName = string.Empty;
        // Each case loads the scene whose name is exactly the enum member's identifier.
        switch(SessionManager.loadingSceneIndex)
        {
            case SingleSceneTemplate.Constants.SceneNameEnum.SplashScene:
                sceneName = SingleSceneTemplate.Constants.SceneNameEnum.SplashScene.ToString();
                break;
            case SingleSceneTemplate.Constants.SceneNameEnum.LoadingScene:
                sceneName = SingleSceneTemplate.Constants.SceneNameEnum.LoadingScene.ToString();
                break;
            case SingleSceneTemplate.Constants.SceneNameEnum.GameScene:
                sceneName = SingleSceneTemplate.Constants.SceneNameEnum.GameScene.ToString();
                break;
            case SingleSceneTemplate.Constants.SceneNameEnum.GamePlayScene:
                sceneName = SingleSceneTemplate.Constants.SceneNameEnum.GamePlayScene.ToString();
                break;
        }

        for (int i = 0; i < LoadingImages.Length; i++) {
            LoadingImages [i].SetActive (true);
        }
        // Called by method name, so renaming LoadBackgrounds silently stops the background
        // cycling.
        InvokeRepeating ("LoadBackgrounds", 0f, 2f);
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
        async.allowSceneActivation = false;
        yield return new WaitForSeconds (9f);
        async.allowSceneActivation = true;
        Debug.Log("Loading complete");
    }
}
