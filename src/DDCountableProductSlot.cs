using UnityEngine;
using UnityEngine.EventSystems;

public class DDCountableProductSlot : DDProductSlot
{
    [HideInInspector]
    public ProductType productType;

    [HideInInspector]
    private bool isEmpty = true;

    public override void OnDrop(PointerEventData eventData)
    {
        if (isEmpty == true || (DDItem.currentActiveItem.shopItem as ProductShopItem).productType == productType)
        {
            base.OnDrop(eventData);
        }
    }
}
