/*
 * Turns the Button on this object non-interactable while OnDrillUnderTerrain reports true, and
 * interactable again when it reports false.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSettings : MonoBehaviour {

    Button buttonThis;

    // Use this for initialization
    void Start () {
        buttonThis = GetComponent<Button>();
	}

    void OnDestroy()
    {
    }

    /// <summary>
    /// buttonThis is assigned in Start, so this relies on being called after Start has run.
    /// </summary>
    void OnDrillUnderTerrain(bool underTerrain)
    {
        if (underTerrain)
        {
            buttonThis.interactable = false;
        }
        else
        {
            buttonThis.interactable = true;
        }
    }

}
