/*
 * Builds the in-app shop list at start. For each configured item it instantiates an element and
 * looks up the product in the default catalog by the item's numeric index. It then initialises the
 * element with that product's id, its consumable flag and a purchase callback. Elements whose
 * index falls outside the catalog are destroyed.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Linq;
using Farming;

public class ScreenInApp : ScreenGoldVisualizer
{
    [Header("In Apps")]
    [SerializeField] private GameObject inAppElementPrefab;
    [SerializeField] private ScrollViewScalable scaler;
    [SerializeField] private Transform container;

    [Header("Data")]
    [SerializeField] private InAppData data;

    private void Start()
    {
        ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();

        int count = 0;
        foreach (InApp item in data.innApps)
        {
            GameObject go = Instantiate(inAppElementPrefab, container);
            InAppElement tempElement = go.GetComponent<InAppElement>();
            InAppController controller = MainController.instance.GetController<InAppController>();

            // productID is used as a position in the catalog list, e.g. 2 picks the third catalog
            // product.
            if(catalog.allProducts.ToArray().Length > item.productID)
            {
                
                string id = catalog.allProducts.ToArray()[item.productID].id;
                bool isConsumable = catalog.allProducts.ToArray()[item.productID].type == UnityEngine.Purchasing.ProductType.Consumable;
                UnityEngine.Purchasing.Product temp;

                // Ownership is checked here only when an InAppController exists and the store is
                // initialised; otherwise the element's own polling handles it.
                if(controller && Purchaser.m_StoreController != null)
                {
                    temp = Purchaser.m_StoreController.products.WithID(id);
                    if (temp.hasReceipt && !isConsumable)
                    {
                        tempElement.DeactivateBuyButton();
                    }
                }
                

                tempElement.SetElementByData(item);
                tempElement.Init(id, isConsumable, ( arg0 ) =>
                {
                    // On purchase, runs the item's configured event and locks the button for
                    // non-consumables.
                    item.completeEvent.Invoke();

                    if(!isConsumable)
                    {
                        tempElement.DeactivateBuyButton();
                    }
                });
            }
            else
            {
                Destroy(go);
            }
            // Incremented for every configured item, including those destroyed above, and the
            // total sizes the scroll container.
            count++;
        }
        scaler.SetContainerParameters(count);
    }
}
