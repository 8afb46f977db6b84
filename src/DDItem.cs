/*
 * Draggable UI item for farm products. A drag lifts the item onto the Canvas and makes it follow
 * the pointer; the slot under it may set startParent in its drop, and the end of the drag moves
 * the item there. Leaving a DDInfinitySlot is a purchase, checked against gold and the product's
 * cap, while leaving a DDProductSlot raises OnMove. Static events reach every enabled DDSlot, and
 * each reacts only when it is the item's new slot.
 */
using System;
using System.Collections.Generic;
using Farming;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DDItem : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler {
    public Vector3 startPos;
    public Transform startParent;
    public static DDItem currentActiveItem;
    public DDSlot slot;
    public DDSlot tempSlot;
    public ShopItem shopItem;
    public ProductAtStorage productAtStorage;

    public static Action<DDItem> OnBuy;
    public static Action<DDItem> OnSell;
    public static Action<DDItem> OnMove;
    public static Action<DDItem> OnDropOut;

    private int countOfBuying = 0;
    /// <summary>
    /// Records where the drag started so OnEndDrag can put the item back. slot and tempSlot both
    /// mark the origin until the drag ends. Turning off raycast blocking lets the slot underneath
    /// receive the drop, and parenting to the Canvas keeps the item drawn over the slots.
    /// </summary>
    public void OnBeginDrag (PointerEventData eventData) {
        startPos = GetComponent<RectTransform> ().position;
        startParent = this.transform.parent;
        slot = startParent.GetComponent<DDSlot> ();
        tempSlot = slot;

        currentActiveItem = this;
        GetComponent<CanvasGroup> ().blocksRaycasts = false;
        transform.parent = FindObjectOfType<Canvas> ().transform;

    }

    public void OnDrag (PointerEventData eventData) {
        transform.position = Input.mousePosition;
    }

    /// <summary>
    /// startParent now points at a new slot if that slot's OnDrop accepted the item, and otherwise
    /// at the origin; comparing tempSlot with slot tells which.
    /// </summary>
    public void OnEndDrag (PointerEventData eventData) {
        transform.SetParent (startParent);
        GetComponent<RectTransform> ().position = startPos;
        GetComponent<CanvasGroup> ().blocksRaycasts = true;
        tempSlot = startParent.GetComponent<DDSlot> ();

        transform.SetAsFirstSibling ();

        if (tempSlot != slot) {
            if (slot is DDInfinitySlot) {
                bool isAllRight = false;

                var p = ProductData.instance.GetProductByType(productAtStorage.productType);

                int buyingCost = VALRABEX.Plugins.Rewards.RewardSpinUIHandler.Instance.GetCostWithDiscount(p.GetBuyCost());

                MainController.instance.GetController<Farming.GoldController> ().TryBuy (
                    buyingCost,
                    () => {
                        isAllRight = true;
                        // The cap is checked after charging: with maxBoughtAmount 2 and
                        // boughtAmount 2, the cost is refunded and a message is shown. A cap of 0
                        // means no limit.
                        if (p.maxBoughtAmount > 0 && p.boughtAmount >= p.maxBoughtAmount) {
                            isAllRight = false;
                            MainController.instance.GetController<Farming.GoldController> ().AddGold (buyingCost);
                            (MainController.instance.GetController<Farming.GUIController>().FindScreen<Farming.ScreenMessages>() as Farming.ScreenMessages).Show_MSG(string.Format("You already have a maximal number of <color=green>{0}</color> - {1}", p.name, p.maxBoughtAmount));
                        }

                        if (isAllRight) {
                            // Respawning refills the infinity slot, and Buy raises OnBuy so the
                            // receiving slot can react.
                            countOfBuying++;
                            p.boughtAmount++;
                            (slot as DDInfinitySlot).RespawnItem ();
                            MainController.instance.GetController<AudioManager> ().PlayBuySound ();
                            Buy ();

                            if (DataController.Instance.mode == DataController.GameMode.FREEPLAY && (p.productType == ProductType.Cow || p.productType == ProductType.Pig)) {
                                UnityEngine.Analytics.Analytics.CustomEvent ("buy animal", new Dictionary<string, object> {
                                    { "animal type", p.productType }
                                });
                            }

                            UnityEngine.Analytics.Analytics.CustomEvent ("count of bought types", new Dictionary<string, object> {
                                { "count of buying", countOfBuying },
                                { "type of bought product", p.productType }
                            });
                        }
                    },
                    () => {});

                // If the success callback has not set isAllRight by the time TryBuy returns, the
                // item is sent back into the infinity slot.
                if (!isAllRight) {
                    transform.SetParent (slot.transform);
                    transform.localPosition = Vector3.zero;
                }
            } else if (slot is DDProductSlot) {

                if (OnMove != null) {
                    OnMove (this);
                }

                shopItem.Replace ();
            }
        }
    }

    /// <summary>
    /// Lowers the product's bought count, raises OnSell, and destroys the object of the current
    /// active drag item.
    /// </summary>
    public void SellToShop () {
        var p = ProductData.instance.GetProductByType (productAtStorage.productType);
        p.boughtAmount--;

        if (OnSell != null) {
            OnSell (this);
        }

        shopItem.Sell ();
        Destroy (DDItem.currentActiveItem.gameObject);
        DestroyObject ();
    }

    public void DropOut () {
        if (OnDropOut != null) {
            OnDropOut (this);
        }
    }

    public void DestroyObject () {
    }

    public void Buy () {
        if (OnBuy != null) {
            OnBuy (this);
        }

        shopItem.Buy ();
    }
}
