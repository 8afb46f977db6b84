/*
 * A dialog whose labels and buttons appear only when given content: an empty string hides a label,
 * and a null action hides its button.
 */
using Farming;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScreenRestoreDialog : Screen
{
    public Text titleText;
    public Text messageText;
    public Button confirmButton;
    public Button refuseButton;

    public void SetData(string title, string message, Action onCorfirmButton, Action onRefuseButton)
    {
        SetText(titleText, title);
        SetText(messageText, message);
        SetButton(confirmButton, onCorfirmButton);
        SetButton(refuseButton, onRefuseButton);
    }

    private void SetText(Text text, string s)
    {
        if (text != null)
        {
            text.gameObject.SetActive(!s.Equals(string.Empty));
            text.text = s;
        }
    }

    private void SetButton(Button button, Action onClick)
    {
        if (button != null)
        {
            // Clearing first means each SetData call leaves exactly one code-added listener on the
            // button.
            button.onClick.RemoveAllListeners();
            button.gameObject.SetActive(onClick != null);
            button.onClick.AddListener(() => onClick());
        }
    }
}
