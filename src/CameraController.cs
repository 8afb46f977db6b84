/*
 * ChangeView asks the RCCCamManager found in the scene to change camera and does nothing when none
 * exists.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    void OnDestroy()
    {
    }

    public void ChangeView()
    {
        if(FindObjectOfType<RCCCamManager>())
        {
            FindObjectOfType<RCCCamManager>().ChangeCamera();
        }
    }
}
