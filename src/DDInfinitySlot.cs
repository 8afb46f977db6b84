/*
 * Endless supply slot. Its starting child item is kept hidden as a template, and each purchase
 * replaces the visible item with a fresh, full copy.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DDInfinitySlot : DDSlot {
    GameObject itemTemplate;
    private void Awake () {
        // Once hidden, the template is no longer returned by item, which skips inactive children.
        itemTemplate = item.gameObject;
        itemTemplate.SetActive (false);
    }

    public override void OnDrop (PointerEventData eventData) {
        if (item != null) {}
    }

    public void RespawnItem () {

        if (item) {
            Destroy (item.gameObject);
        }

        var newItem = Instantiate (itemTemplate, transform.position, transform.rotation, transform);
        newItem.SetActive (true);
        var handler = newItem.GetComponent<DDItemWithPercents>();
        handler.productAtStorage.productType = (handler.shopItem as ProductShopItem).productType;
        handler.SetCurPercents(1f);
    }
}
