/*
 * Combines an item owner and a trailer owner on one vehicle, sending zone toggles to both and
 * addon activation and deactivation to the item owner only. CheckActivateButton decides whether
 * the activate-addon button is shown and enabled.
 */
using UnityEngine;

public class MultiOwner : Farming.SomeOwner
{
    public Farming.ItemOwner itemOwner;
    public Farming.TrailerOwner trailerOwner;

    public override void SetActiveZone(bool value)
    {
        itemOwner.interactZone.enabled = value;
        trailerOwner.interactZone.enabled = value;
    }

    public override void AddonDeactivate()
    {
        itemOwner.AddonDeactivate();
    }

    public override void AddonActivate()
    {
        itemOwner.AddonActivate();
    }

    /// <summary>
    /// Harvester case: with a raycasting item, a Trailer0, Trailer1 or Trailer2 attached, and a
    /// Harvester anywhere below this object, the button is shown and enabled until the storage is
    /// full. When storage is full with no partial products, the addon is deactivated and a message
    /// is shown, and the method returns either way.
    /// </summary>
    public override void CheckActivateButton()
    {
        Harvester harvester = GetComponentInChildren<Harvester>();        
        if (itemOwner.currentItem && trailerOwner.currentItem && itemOwner.currentItem.GetComponentInChildren<Farming.FieldRayCaster>())
        {
            if (trailerOwner.currentItem.itemType == ItemType.Trailer0 || trailerOwner.currentItem.itemType == ItemType.Trailer1 ||
                trailerOwner.currentItem.itemType == ItemType.Trailer2)
            {
                ItemStorage storage = trailerOwner.currentItem.GetComponent<ItemStorage>();
                if (harvester)
                {
                    sc.ShowActivateAddonButton();
                    sc.SetActivateButtonInteractable(storage.GetProductCount() != storage.maxProductCount || storage.isHaveNotFullProducts());
                    if(storage.GetProductCount() == storage.maxProductCount && !storage.isHaveNotFullProducts())
                    {
                        AddonDeactivate();
                        (Farming.MainController.instance.GetController<Farming.GUIController>().FindScreen<Farming.ScreenMessages>()
                        as Farming.ScreenMessages).Show_MSG("Storage full");
                    }
                    return;
                }
            }
        }

        // Otherwise, with no item, the trailer owner decides the button unless a harvester is
        // under this object but not on the trailer; with an item and no harvester, the button is
        // shown and enabled.
        if (itemOwner.currentItem == null)
        {
            if (!harvester || (trailerOwner.currentItem && trailerOwner.currentItem.GetComponentInChildren<Harvester>()))
            {
                trailerOwner.SimpleCheckActivateButton();
            }
        }
        else
        {
            if (!harvester)
            {
                sc.ShowActivateAddonButton();
                sc.SetActivateButtonInteractable(true);
            }
        }
    }
}
