/*
 * Cycles the scene's car camera, orbit camera and camera adjuster through three modes, enabling
 * one and disabling the others on each SwitchCameraMode call. nextStage holds the mode to apply
 * next. The adjuster mode keeps stepping through its cameras across calls and hands over to mode 0
 * when it cannot move on. All three references are found by type in Start.
 */
using UnityEngine;

public class CameraButton : MonoBehaviour
{
    private RCCCameraOrbit orbitCamera;
    private RCCCarCamera carCamera;
    private CameraAdjuster cameraAdjuster;
    public int nextStage = 1;
    /// <summary>
    /// This must equal the number of switch cases, since a nextStage at or above it wraps to 0.
    /// </summary>
    private int regimeCount = 3;
    // Use this for initialization
    void Start()
    {
        orbitCamera = FindObjectOfType<RCCCameraOrbit>();
        carCamera = FindObjectOfType<RCCCarCamera>();
        cameraAdjuster = FindObjectOfType<CameraAdjuster>();

    }

    public void SwitchCameraMode()
    {
        bool endofSwitching = false;

        // Only case 2 can leave the flag false, which loops once more so that the wrapped stage is
        // applied.
        while (!endofSwitching)
        {
            if (nextStage >= regimeCount) nextStage = 0;

            switch (nextStage)
            {
                case 0:
                    carCamera.enabled = true;
                    orbitCamera.enabled = false;
                    cameraAdjuster.enabled = false;
                    carCamera.Init();
                    nextStage++;
                    endofSwitching = true;

                    break;
                case 1:
                    carCamera.enabled = false;
                    orbitCamera.enabled = true;
                    cameraAdjuster.enabled = false;
                    orbitCamera.Init();
                    nextStage++;
                    endofSwitching = true;
                    break;
                case 2:
                    carCamera.enabled = false;
                    orbitCamera.enabled = false;
                    // Init runs only on entering this mode, not on each later step within it.
                    if (!cameraAdjuster.enabled) cameraAdjuster.Init();
                    cameraAdjuster.enabled = true;
                    // nextStage is not advanced on success, so repeated presses keep stepping the
                    // adjuster. Example: nextStage 2 and SetNextCamera fails, so nextStage becomes
                    // 3, the loop wraps it to 0 and the car camera is enabled.
                    cameraAdjuster.SetNextCamera();
                    endofSwitching = true;

                    if(!cameraAdjuster.GetIsSuccessSetNextCamera())
                    {
                        nextStage++;
                        endofSwitching = false;
                    }
                    
                    break;
            }
        }
    }
}
