/*
 * Product item that shows its fill level as percent text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DDItemWithPercents : DDItem {
    private float curPercents;

    public void SetCurPercents(float value) {
        curPercents = value;
        if (percentText) {
            // The label is hidden when the item is exactly full or empty. A value of 0.45 is shown
            // as the string for 45 followed by %.
            if (value == 1f || value == 0f) {
                percentText.gameObject.SetActive(false);
            } else {
                percentText.gameObject.SetActive(true);
                percentText.text = StringParser.GetPercentString(value * 100f) + "%";
            }
        }
    }

    public float GetCurPercents() {
        return curPercents;
    }

    public Text percentText;
}
