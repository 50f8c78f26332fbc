/*
 * Keeps a two-point LineRenderer stretched between two assigned objects, updating both ends every
 * frame, and logs the world position of the screen centre at zero depth once at start.
 */
using UnityEngine;

public class SniperLineDrawing : MonoBehaviour
{
    public GameObject gameObject1;
    public GameObject gameObject2;
    public LineRenderer line;

    private Vector3 _centreInWorld = new Vector3();


    // Use this for initialization
    void Start()
    {
        _centreInWorld = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));

        Debug.Log("_centreInWorld" + _centreInWorld);
    }

    // Update is called once per frame
    void Update()
    {
        // Until both ends are assigned, the line keeps its last positions.
        if (gameObject1 != null && gameObject2 != null)
        {
            line.SetPosition(0, gameObject1.transform.position);
            line.SetPosition(1, gameObject2.transform.position);
        }
    }
}
