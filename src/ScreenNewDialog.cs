/*
 * A generic two-button dialog. SetDialog fills the title and message, replaces the confirm and
 * refuse callbacks, resets the button labels, shows both buttons and picks a portrait by
 * InfoManType. Each longer overload calls the shorter one first and then overrides labels or hides
 * the refuse button, so the later steps win. The click methods call whichever callbacks were
 * stored last and do nothing when none is set.
 */
using Farming;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ScreenNewDialog : Screen
{
	public Text titleText;
	public Text messageText;
    public Action OnConfirmButton;
    public Action OnRefuseButton;
    public string confirmDefaultText = "Confirm";
    public string refuseDefaultText = "Refuse";
    public Text confirmButtonText;
    public Text refuseButtonText;
    public Button confirmButton;
    public Button refuseButton;

    [Header("Data")]
    [SerializeField]
    private InfoMan[] infoMans;
    public Image infoManImage;

    public void OnConfirmButtonClick()
    {
        if (OnConfirmButton != null)
        {
            OnConfirmButton();
        }
    }

    public void OnRefuseButtonClick()
    {
        if (OnRefuseButton != null)
        {
            OnRefuseButton();
        }
    }

    public void SetDialog(string title, string message, Action onConfirmAction, Action onRefuseAction, InfoManType infoType = InfoManType.Default)
    {
        titleText.text = title;
        messageText.text = message;
        // Clearing before adding stops callbacks from an earlier dialog from running again on the
        // next click.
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

    public void SetDialog(string title, string message, Action onConfirmAction, Action onRefuseAction, string confirmText, string refuseText, InfoManType infoType = InfoManType.Default)
    {
        SetDialog(title, message, onConfirmAction, onRefuseAction, infoType);

        // An empty string falls back to the default label. Neither string may be null, since
        // Equals is called on it.
        if (confirmText.Equals(string.Empty))
        {
            confirmText = confirmDefaultText;
        }

        confirmButtonText.text = confirmText;

        if (refuseText.Equals(string.Empty))
        {
            refuseText = refuseDefaultText;
        }

        refuseButtonText.text = refuseText;
    }

    public void SetDialog(string title, string message, Action onConfirmAction, Action onRefuseAction, string confirmText, bool isNeedRefuseButton, string refuseText, InfoManType infoType = InfoManType.Default)
    {
        SetDialog(title, message, onConfirmAction, onRefuseAction, confirmText, refuseText, infoType);

        if (refuseButton)
        {
            // Runs after the base overload has shown both buttons, so passing false hides only the
            // refuse button.
            refuseButton.gameObject.SetActive(isNeedRefuseButton);
        }
    }

    private void SetTargetMan(InfoManType type)
    {
        if (infoManImage)
        {
            // Takes the first InfoMan whose type matches. If none matches, or the match has no
            // sprite, the image keeps the sprite it had before.
            InfoMan man = infoMans.FirstOrDefault(x => x.type == type);

            if(man!=null && man.sprite!=null)
            {
                infoManImage.sprite = man.sprite;
            }
        }
    }
}
