/*
 * Returns the gear indicator to drive both when enabled and when disabled. The D object, image and
 * button are shown and enabled, and the R ones are hidden and disabled. Because this runs on both
 * events, the indicator starts in drive whenever it is next shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefaultGear : MonoBehaviour {
    [SerializeField]
    private GameObject gearD;
    [SerializeField]
    private GameObject gearR;

    [SerializeField]
    private Image gearDImage;
    [SerializeField]
    private Image gearRImage;

    [SerializeField]
    private Button gearDButton;
    [SerializeField]
    private Button gearRButton;

    void OnEnable() {
		gearD.SetActive(true);
        gearDImage.enabled = true;
        gearDButton.enabled = true;

        gearR.SetActive(false);
        gearRButton.enabled = false;
        gearRImage.enabled = false;
    }

    void OnDisable()
    {
        gearD.SetActive(true);
        gearDImage.enabled = true;
        gearDButton.enabled = true;

        gearR.SetActive(false);
        gearRButton.enabled = false;
        gearRImage.enabled = false;
    }
}
