/*
 * Drop target that discards a dragged storage item once the player confirms in a dialog.
 * Confirming raises DDItem.OnDropOut, whose static handler here removes the product from the
 * item's storage, and then the storage UI is refreshed. Either answer clears the active drag item.
 */
using Farming;
using UnityEngine;
using UnityEngine.EventSystems;

public class DDDropSlot : DDSlot {
    public override void OnDrop (PointerEventData eventData) {
        if (DDItem.currentActiveItem != null) {
            // Only items from a slot backed by a storage can be discarded. The dialog leaves
            // startParent as it is, so the item returns to its own slot when the drag ends.
            if (DDItem.currentActiveItem.slot.itemStorage != null) {
                var dialogScreen = MainController.instance.GetController<GUIController> ().FindScreen<ScreenNewDialog> () as ScreenNewDialog;
                dialogScreen.SetDialog (
                    string.Empty,
                    "Really destroy it?",
                    () => {
                        Debug.Log ("before drop out");
                        DDItem.currentActiveItem.DropOut ();
                        var storageUI = GetComponentInParent<ItemStorageUI> ();
                        storageUI.RefresUI ();
                        if (storageUI is BarnItemStorageUI) {
                            (storageUI as BarnItemStorageUI).RefresBarnUI ();
                        }
                        DDItem.currentActiveItem = null;
                    },
                    () => {
                        DDItem.currentActiveItem = null;
                    },
                    InfoManType.Default);
                MainController.instance.GetController<GUIController> ().showScreen<ScreenNewDialog> ();
            }

        }
    }

    /// <summary>
    /// Each enabled instance adds the same static handler, so the removal runs once for each
    /// enabled DDDropSlot.
    /// </summary>
    private void OnEnable () {
        DDItem.OnDropOut += OnDropOutItem;
    }

    private void OnDisable () {
        DDItem.OnDropOut -= OnDropOutItem;
    }

    public static void OnDropOutItem (DDItem item) {
        item.slot.itemStorage.RemoveConcreteProduct (item.productAtStorage);
    }

}
