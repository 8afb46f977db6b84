/*
 * Works like CarSlot: an empty slot takes the clone from ItemShop.dragingItem as its child on
 * drop, and item returns its first child or null.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShopSlot : MonoBehaviour, IDropHandler {

    public GameObject item {
        get {
            if (transform.childCount > 0) {
                return transform.GetChild (0).gameObject;
            }

            return null;
        }
    }

    public void OnDrop (PointerEventData eventData) {

        if (!item) {
            ItemShop.dragingItem.transform.SetParent (transform);
        }
    }

}
