using UnityEngine;
using UnityEngine.SceneManagement;

public class TestScene : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Reloads the scene by name; that name must be in the build settings.
    /// </summary>
    public void restartScene()
    {
        SceneManager.LoadScene("GameScene-Experiments");
    }
}
