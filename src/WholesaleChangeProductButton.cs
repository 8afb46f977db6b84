/*
 * Selector button that passes its product type to a callback when clicked and shows that product's
 * stylized sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WholesaleChangeProductButton : MonoBehaviour
{
    [SerializeField] private ProductType selectedType;
    [SerializeField] private Button changeButton;
    [SerializeField] private Image productImage;

    private ScreenWholesaleInfo screenWholesale;

    public void Init(ScreenWholesaleInfo screenWholesale, ProductType type, Action<ProductType> onButtonClickAction)
    {
        this.screenWholesale = screenWholesale;

        selectedType = type;
        // The listener reads selectedType at click time, so it passes the type last given to Init.
        changeButton.onClick.AddListener(() => {
            onButtonClickAction(selectedType);
        });

        var product = ProductData.instance.GetProductByType(selectedType);
        // The sprite is replaced only when the image, the product and its sprite all exist;
        // otherwise the prefab's image stays.
        if (productImage && product != null && product.stylizedProductTransparentSprite)
        {
            productImage.sprite = product.stylizedProductTransparentSprite;
        }
    }

    public ProductType GetProductType()
    {
        return selectedType;
    }

    public Button GetButton()
    {
        return changeButton;
    }
}
