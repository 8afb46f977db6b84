/*
 * Each frame, copies MIBEVO_Show.IncentivizedAvailable to the button's interactable state and
 * pulses the button only while it is available; isScaleNow makes DoScale and StopScale fire only
 * when availability changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleObjectWithAdsControll : MonoBehaviour
{
    private bool isAvailable;
    private bool isScaleNow;

    public Button scalableButton;
    
    void Update()
    {
        isAvailable = MIBEVO_Show.IncentivizedAvailable;

        scalableButton.interactable = isAvailable;

        if (isAvailable && !isScaleNow)
        {
            GetComponent<ScaleObject>().DoScale();
            isScaleNow = true;
        } else if (!isAvailable && isScaleNow)
        {
            GetComponent<ScaleObject>().StopScale();
            isScaleNow = false;
        }
    }
}
