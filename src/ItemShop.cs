/*
 * Shop item drag. Starting a drag puts a clone of this object into the static dragingItem, which a
 * ShopSlot or CarSlot under the pointer takes on drop, while this original follows the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemShop : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
    public static GameObject dragingItem;
    public Vector3 startPosition;
    public Transform startParent;
    public Transform superParent;

    public void OnBeginDrag (PointerEventData eventData) {
        dragingItem = Instantiate (gameObject);
        startPosition = transform.position;
        GetComponent<CanvasGroup> ().blocksRaycasts = false;

    }

    public void OnDrag (PointerEventData eventData) {
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag (PointerEventData eventData) {
        dragingItem = null;
        GetComponent<CanvasGroup> ().blocksRaycasts = true;

        // startParent is not set here, so the original snaps back only if it still has that
        // parent.
        if (transform.parent == startParent) {
            transform.position = startPosition;
        }

        Debug.Log ("Parent = " + startParent);
    }

}
