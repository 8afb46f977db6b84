/*
 * Displays a caller-supplied string in one serialized UI Text label.
 */
using Farming;
using UnityEngine;
using UnityEngine.UI;

public class AttachDeacttachButton : MonoBehaviour
{
    [SerializeField] private Text objectInfoText;

    public void SetObjectInfoText(string s)
    {
        objectInfoText.text = s;
    }
}
