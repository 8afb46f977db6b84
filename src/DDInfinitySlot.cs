using UnityEngine;
using UnityEngine.EventSystems;

public class DDInfinitySlot : DDSlot {
    GameObject tempItemGO;
    private void Awake () {
        tempItemGO = item.gameObject;
        tempItemGO.SetActive (false);
    }

    public override void OnDrop (PointerEventData eventData) {
        if (item != null) {}
    }

    public void RespawnItem () {

        if (item) {
            Destroy (item.gameObject);
        }

        var tempGO = Instantiate (tempItemGO, transform.position, transform.rotation, transform);
        tempGO.SetActive (true);
        var handler = tempGO.GetComponent<DDItemWithPercents>();
        handler.productAtStorage.productType = (handler.shopItem as ProductShopItem).productType;
        handler.SetCurPercents(1f);
    }
}
