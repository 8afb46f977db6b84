/*
 * A sale confirmation dialog. SetDialog fills in the product name, price, labels and image, and
 * stores the confirm, refuse and bonus callbacks; the three click methods invoke those callbacks
 * when set. While enabled, the dialog subscribes GetBonus to MIBEVO_Show.IncentivizedComplited.
 */
using Farming;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScreenSellDialog : Screen
{
	public Text titleText;
	public Text productNameText;
	public Text productSellCostText;
    public Action OnConfirmButtonExtra;
    private Action OnConfirmButton;
    private Action OnRefuseButton;
    private Action OnAddBonusButton;
    public Button AddBonusButton;
    public Text confirmText;
    public Text refuseText;
    public Image productImage;


    public void OnAddBonusButtonClick()
    {
        if (OnAddBonusButton != null)
        {
            OnAddBonusButton();
        }
    }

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

    public void SetDialog(string title, string productName, int productSellCost,
                            Action onConfirmAction, Action onRefuseAction, Action onAddBonusButton,
                            string confirmText, string refuseText, Sprite productSprite)
    {
        titleText.text = title;
        productNameText.text = productName;
        SetProductSellCost(productSellCost);
        OnConfirmButton = null;
        // OnConfirmButtonExtra is read here, so it runs before onConfirmAction on each confirm.
        // Combining delegates copies the current list, so a value assigned to OnConfirmButtonExtra
        // after SetDialog only takes effect on the next SetDialog call.
        OnConfirmButton += OnConfirmButtonExtra;
        OnConfirmButton += onConfirmAction;

        OnRefuseButton = null;
        OnRefuseButton += onRefuseAction;

        OnAddBonusButton = null;
        OnAddBonusButton += onAddBonusButton;

        this.confirmText.text = confirmText;
        this.refuseText.text = refuseText;

        productImage.sprite = productSprite;
    }

    public void SetProductSellCost(int sellCost)
    {
        productSellCostText.text = sellCost.ToString();
    }

    void OnEnable()
    {
        MIBEVO_Show.IncentivizedComplited +=  GetBonus;
    }

    void OnDisable()
    {
        MIBEVO_Show.IncentivizedComplited -=  GetBonus;
    }

    /// <summary>
    /// Removes its own subscription, so after the first completion event no further events reach
    /// this dialog until OnEnable subscribes it again.
    /// </summary>
    private void GetBonus()
    {
        MIBEVO_Show.IncentivizedComplited -= GetBonus;
    }
}
