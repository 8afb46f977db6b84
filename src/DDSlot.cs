/*
 * Base drop slot for DDItem drags. Its OnDrop runs before the item's OnEndDrag and accepts the
 * item by rewriting the item's startParent and startPos, after which the item moves there itself.
 * It listens to the static DDItem events and passes them on through its own instance events only
 * when the item's tempSlot is this slot.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class DDSlot : MonoBehaviour, IDropHandler {
    [HideInInspector]
    public ItemStorage itemStorage;

    private bool isBuySeeds;
    private bool isBuyGasoil;

    public Action<DDItem> OnBuy;
    public Action<DDItem> OnSell;
    public Action<DDItem, DDSlot> OnMove;

/// <summary>
/// Keeps at most one item by destroying any extra DDItem children. Destroy takes effect at the end
/// of the frame, so the item returned is that same first one.
/// </summary>
public DDItem item {
        get {
            var items = GetComponentsInChildren<DDItem> ();

            if (items.Length > 1) {
                for (int i = 1; i < items.Length; i++) {
                    Destroy (items[i].gameObject);
                }
            }

            return GetComponentInChildren<DDItem> ();
        }
    }

    public virtual void OnDrop (PointerEventData eventData) {
        // An empty slot accepts any item.
        if (item == null) {
            DDItem.currentActiveItem.startParent = transform;
            DDItem.currentActiveItem.startPos = transform.position;
            return;
        }

        Debug.Log ("onDrop and item not null");
        // An occupied slot accepts only the same product type, and only while its own item is
        // below full. Otherwise the dragged item returns to its origin.
        if (item.productAtStorage.percents < 1 && item.productAtStorage.productType == DDItem.currentActiveItem.productAtStorage.productType) {
            Debug.Log ("and percents < 1 and equaels product type");
            DDItem.currentActiveItem.startParent = transform;
            DDItem.currentActiveItem.startPos = transform.position;
        }
    }

    private void OnEnable () {
        isBuySeeds = false;
        isBuyGasoil = false;
        DDItem.OnBuy += OnBuyItem;
        DDItem.OnSell += OnSellItem;
        DDItem.OnMove += OnMoveItem;
    }

    public void OnBuyItem (DDItem item) {
        if (item.tempSlot.Equals (this)) {
            if (OnBuy != null) {
                OnBuy (item);
            }

            isBuySeeds = true;
        }
    }

    public void OnSellItem (DDItem item) {

        if (item.tempSlot.Equals (this)) {
            if (OnSell != null) {
                OnSell (item);
            }

        }
    }

    public void OnMoveItem (DDItem item) {
        if (item.tempSlot.Equals (this)) {
            if (OnMove != null) {
                OnMove (item, item.slot);
            }
        }
    }

    private void OnDisable () {
        DDItem.OnBuy -= OnBuyItem;
        DDItem.OnSell -= OnSellItem;
        DDItem.OnMove -= OnMoveItem;
    }

}
