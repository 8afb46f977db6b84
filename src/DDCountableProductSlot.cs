/*
 * Accepts a dragged product only when the slot is empty or already holds the same product type,
 * refreshing that type from the held item on each drop, then defers to DDProductSlot.
 */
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
        isEmpty = item == null;
        if (!isEmpty)
            productType = item.productAtStorage.productType;
        if (isEmpty == true || (DDItem.currentActiveItem.shopItem as ProductShopItem).productType == productType)
        {
            base.OnDrop(eventData);
        }
    }
}
