using UnityEngine;

/// <summary>
/// Resets time scale to normal when the scene starts, undoing slow motion left from before.
/// </summary>
public class TimeScaleHandler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Logs every frame.
        Debug.Log("Time = " + Time.timeScale);
    }

}
