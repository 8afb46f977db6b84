/*
 * A fill bar. Its setter updates the image fill and sets the animator's LOW bool whenever the
 * value is at or below lowValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIIndicator : MonoBehaviour
{

    public Animator lowValueIndicator;

    [Range(0, 1)]
    public float _value;
    public float lowValue = 0.3f;

    public Image barIndicator;

    public float barValue
    {
        get { return _value; }
        set
        {
            // The comparison is inclusive: with lowValue 0.3, a value of 0.3 sets LOW to true.
            if (value <= lowValue)
            {
                lowValueIndicator.SetBool("LOW", true);
            }
            else
            {
                lowValueIndicator.SetBool("LOW", false);
            }

            // The setter does not clamp, so the Range attribute only limits values entered in the
            // Inspector.
            barIndicator.fillAmount = value;
            _value = value;
        }
    }
}
