/*
 * A dialog screen that shows a title, a message, a reward count and an optional character image,
 * and passes its two button clicks on to actions the caller supplies. Each setup method builds on
 * the one before it. The base SetDialog replaces both handlers, resets the labels to their
 * defaults, activates both buttons and sets the image. The overload with texts then writes custom
 * labels. SetAchievementDialog then shows or hides the refuse button and writes the reward.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Random = UnityEngine.Random;

public class AchievementsScreen : Farming.Screen
{
    public Text titleText;
    public Text messageText;
    public Text rewardText;
    /// <summary>
    /// When a handler is null, a click on its button does nothing.
    /// </summary>
    public Action OnConfirmButton = null;
    public Action OnRefuseButton = null;
    public Text confirmButtonText;
    public Text refuseButtonText;
    public Button confirmButton;
    public Button refuseButton;
    public Image infoManImage;

    [Header("Data")]
    [SerializeField] InfoMan[] infoMans = null;

    public string confirmDefaultText = "Confirm";
    public string refuseDefaultText = "Refuse";

    public void OnConfirmButtonClick()
    {
        // The null check lets a dialog be set up with no action for this button, and then the
        // click is ignored.
        if (this.OnConfirmButton != null)
        {
            OnConfirmButton();
        }
    }

    public void OnRefuseButtonClick()
    {
        if (this.OnRefuseButton != null)
        {
            OnRefuseButton();
        }
    }

    private void SetTargetMan(Sprite infoManImage)
    {
        // Unity's object truth test is false for a null or destroyed sprite, so passing null keeps
        // the image already shown.
        if (infoManImage)
        {
            this.infoManImage.sprite = infoManImage;
        }
    }

    public void SetDialog(string title, string message, Action onConfirmAction, Action onRefuseAction, Sprite infoType)
    {
        titleText.text = title;
        messageText.text = message;
        // The handler is cleared before += so that handlers from an earlier dialog do not also
        // fire on this click.
        OnConfirmButton = null;
        OnConfirmButton += onConfirmAction;
        OnRefuseButton = null;
        OnRefuseButton += onRefuseAction;
        confirmButtonText.text = confirmDefaultText;
        refuseButtonText.text = refuseDefaultText;

        if (confirmButton)
        {
            confirmButton.gameObject.SetActive(true);
        }
        if (refuseButton)
        {
            refuseButton.gameObject.SetActive(true);
        }

        SetTargetMan(infoType);
    }

    public void SetDialog(string title, string message, Action onConfirmAction, Action onRefuseAction, string confirmText, string refuseText, Sprite infoType)
    {
        this.SetDialog(title, message, onConfirmAction, onRefuseAction, infoType);

        // An empty string falls back to the default label. For example, passing "" and "No" gives
        // the labels "Confirm" and "No".
        if (confirmText.Equals(string.Empty))
        {
            confirmText = this.confirmDefaultText;
        }
        confirmButtonText.text = confirmText;
        if (refuseText.Equals(string.Empty))
        {
            refuseText = this.refuseDefaultText;
        }
        refuseButtonText.text = refuseText;
    }

    public void SetAchievementDialog(string title, string message, Action onConfirmAction, Action onRefuseAction, string confirmText, bool isNeedRefuseButton, string refuseText, Sprite infoType, int reward)
    {
        this.SetDialog(title, message, onConfirmAction, onRefuseAction, confirmText, refuseText, infoType);
        // This runs after SetDialog has activated both buttons, so the flag decides whether the
        // refuse button ends up visible.
        if (refuseButton)
        {
            refuseButton.gameObject.SetActive(isNeedRefuseButton);
        }

        rewardText.text = reward.ToString();
    }
}
