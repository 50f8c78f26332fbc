/*
 * Base class whose virtual onAlert only logs; subclasses override it.
 */
using UnityEngine;
public class CommonCharacterBehaviour:MonoBehaviour {

    public virtual void onAlert() {
        Debug.Log("CommonCharacterBehaviour::onAlert()");
    }
}
