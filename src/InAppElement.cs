/*
 * Drives one shop entry: the store product's localized title, description and price, plus its buy
 * button. Init stores the product id, the consumable flag and the purchase callback. Start then
 * attaches an IAPButton wired with those values, so Init must run before Start. Update polls the
 * store manager each frame until the product is known, then fills the texts, enables buying, and
 * locks the button when a non-consumable already has a receipt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Events;

public class InAppElement : MonoBehaviour
{
    [SerializeField] private Image mainImage;
    [SerializeField] private Text mainText;
    [SerializeField] private Text extraText;
    [SerializeField] private Button buyButton;
    [SerializeField] private Text costText;

    [Header("CountPanel")]
    [SerializeField] private GameObject countPanelGO;
    [SerializeField] private Image countImage;
    [SerializeField] private Text countText;

    [Header("BestValue")]
    [SerializeField] private Image bestValueImage;

    [Header("InAppButton")]
    private IAPButton iapButton;
    private string productId;
    private bool isConsumable;

    private System.Action<UnityEngine.Purchasing.Product> onPurchaseComplete;
    public void Init( string productId, bool isConsumable, System.Action<UnityEngine.Purchasing.Product> onPurchaseComplete )
    {
        this.productId = productId;
        this.isConsumable = isConsumable;
        this.onPurchaseComplete = onPurchaseComplete;
    }

    private bool isInit;
    private Color disabledColor;

    private List<string> list = new List<string>();

    void Awake()
    {
        buyButton.interactable = false;
        costText.text = "Shop not loaded";

        // Colour shown once the item is owned: the button's image colour minus the disabled tint
        // scaled by the colour multiplier.
        disabledColor = buyButton.image.color - buyButton.colors.disabledColor * buyButton.colors.colorMultiplier;

        list.Add("Disable Ads");
        list.Add("Booster");
        list.Add("Gold");
    }
    void Start()
    {
        // Added at runtime so its completion event can forward the Product to the callback given
        // to Init.
        iapButton = buyButton.gameObject.AddComponent<IAPButton>();
        iapButton.OnUpdateText += UpdateElement;
        iapButton.productId = productId;
        iapButton.consumePurchase = isConsumable;
        iapButton.onPurchaseComplete = new IAPButton.OnPurchaseCompletedEvent();
        iapButton.onPurchaseComplete.AddListener( ( arg0 ) =>
        {
            onPurchaseComplete(arg0);
        } );
    }

    /// <summary>
    /// Clears isInit when the store is ready, so the next Update refreshes the texts and the button
    /// state.
    /// </summary>
    private void OnEnable()
    {
        if (IAPButton.IAPButtonStoreManager.Instance != null && IAPButton.IAPButtonStoreManager.Instance.StoreController != null)
        {
            isInit = false;
        }
    }

    private void Update()
    {
        // Keeps the button disabled and retries every frame while the product is unknown; isInit
        // stops the polling once it is found.
        if (!isInit)
        {
            buyButton.interactable = false;
            UnityEngine.Purchasing.Product p = IAPButton.IAPButtonStoreManager.Instance.GetProduct(iapButton.productId);
            if (p != null)
            {
                isInit = true;
                UpdateElement(p);

                buyButton.interactable = true;

                // A receipt on a non-consumable means it is already owned.
                if(p.hasReceipt && !iapButton.consumePurchase )
                {
                    DeactivateBuyButton();
                }
            }
        }
    }

    public void DeactivateBuyButton()
    {
        buyButton.interactable = false;
        buyButton.enabled = false;
        buyButton.image.color = disabledColor;
        costText.text = "Already bought";
    }

    private void UpdateElement(UnityEngine.Purchasing.Product product)
    {
        if (product != null)
        {
            if (mainText != null)
            {
                mainText.text = product.metadata.localizedTitle;
            }

            if (extraText != null)
            {
                extraText.text = product.metadata.localizedDescription;
            }
            // The price is written only while the button is enabled, so the "Already bought" text
            // set by DeactivateBuyButton stays.
            if (costText != null && buyButton.enabled)
            {
                costText.text = product.metadata.localizedPrice.ToString() + " " + product.metadata.isoCurrencyCode;
            }

            if (mainText != null)
            {
                // Cuts the title at the first parenthesis, e.g. "Gold Pack (Game)" becomes "Gold
                // Pack "; a parenthesis at index 0 is left in place.
                int indexOF = mainText.text.IndexOf("(");
                if (indexOF >= 1)
                {
                    mainText.text = mainText.text.Substring(0, indexOF);
                }
            }
        }
    }

    public UnityEngine.Purchasing.IAPButton GetIAPButton()
    {
        return iapButton;
    }


    public void SetElementByData(InApp inApp)
    {
        if (mainImage != null)
        {
            mainImage.sprite = inApp.mainSprite;
        }

        if (countText != null)
        {
            countText.text = "x " + inApp.count;
        }

        // Hides the count panel for items without a quantity; the count text has been set either
        // way.
        if (inApp.count == 0)
        {
            countPanelGO.SetActive(false);
        }

        bestValueImage.gameObject.SetActive(false);
    }

    public Button GetBuyButton()
    {
        return buyButton;
    }
}
