/*
 * Lets a dragged product land only if the slot's storage can take its type and, when the storage
 * sits under a FoodMaker, that maker accepts the type; otherwise a red message is shown.
 */
using Farming;
using UnityEngine;
using UnityEngine.EventSystems;

public class DDProductSlot : DDSlot
{
    [HideInInspector]
    public StorageType storageType;

    public override void OnDrop(PointerEventData eventData)
    {
        // Drops with no active dragged item are ignored without a message.
        if (DDItem.currentActiveItem != null)
        {
            if (ItemStorage.GetPossibilityToTake(itemStorage, (DDItem.currentActiveItem.shopItem as ProductShopItem).productType) == true)
            {
                // A storage without a FoodMaker parent passes; with one, IsCanUploadToStorage
                // decides.
                if (!itemStorage.GetComponentInParent<FoodMaker>() || itemStorage.GetComponentInParent<FoodMaker>() && itemStorage.GetComponentInParent<FoodMaker>().IsCanUploadToStorage((DDItem.currentActiveItem.shopItem as ProductShopItem).productType))
                {
                    base.OnDrop(eventData);
                }
                else
                {
                    (MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).Show_MSG("You can’t load it here!", UnityEngine.Color.red);
                }
            }
            else
            {
                (MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).Show_MSG("You can’t load it here!", UnityEngine.Color.red);
            }
        }
    }
}
