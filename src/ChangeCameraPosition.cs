/*
 * When the object is enabled, takes the main camera away from its usual driver scripts by
 * disabling whichever of the RCC camera components and CameraController are attached. It then
 * hides every assigned UI object and calls SetCameraPosition.
 */
using UnityEngine;

public class ChangeCameraPosition : MonoBehaviour
{
    [SerializeField]
    public Transform[] TargetCameraPositions;
    [SerializeField]
    public GameObject[] OtherUI;

    private void OnEnable()
    {
        // Needs a camera tagged MainCamera; each script is disabled only when it is present, so a
        // missing one is skipped rather than dereferenced.
        if (Camera.main.GetComponent<RCCCarCamera>())
        Camera.main.GetComponent<RCCCarCamera>().enabled = false;
        if (Camera.main.GetComponent<RCCCameraOrbit>())
        Camera.main.GetComponent<RCCCameraOrbit>().enabled = false;
        if (Camera.main.GetComponent<RCCCamManager>())
        Camera.main.GetComponent<RCCCamManager>().enabled = false;
        if (Camera.main.GetComponent<CameraController>())
        Camera.main.GetComponent<CameraController>().enabled = false;

        // Null entries in OtherUI are skipped.
        foreach (var item in OtherUI)
        {
            if (item)
                item.SetActive(false);
        }

        SetCameraPosition();
    }

    private void SetCameraPosition()
    {
        int i = 0;
    }
}
