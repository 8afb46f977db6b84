/*
 * A popup screen whose only behaviour is writing a caller's string into its serialized tip label.
 */
using DG.Tweening;
using Farming;
using UnityEngine;
using UnityEngine.UI;

public class ScreenPoppupTip : Screen
{
    [SerializeField]
    private Text tipText;

    private void Start()
    {
    }

    public void SetTipText(string s)
    {
        tipText.text = s;
    }
}
