using UnityEngine;

/// <summary>
/// Spins this object by rot degrees per second, scaled by speed.
/// </summary>
public class Rotate : MonoBehaviour {

    public Vector3 rot;
    public float speed;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(rot * speed * Time.deltaTime);
    }
}
