// Stand-in for Unity IAP (UnityEngine.Purchasing): the codeless IAP button over the catalogue's products.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public class IAPButton : MonoBehaviour
    {
        [Serializable]
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }

        public string productId;
        public bool consumePurchase = true;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();

        [field: NonSerialized] public event Action<Product> OnUpdateText;

        private void Start()
        {
            Button button = GetComponent<Button>();
            if (button) button.onClick.AddListener(PurchaseProduct);

            IAPButtonStoreManager.Instance.buttons.Add(this);
            Product product = IAPButtonStoreManager.Instance.GetProduct(productId);
            if (product != null) OnUpdateText?.Invoke(product);
        }

        private void OnDestroy()
        {
            IAPButtonStoreManager.Instance.buttons.Remove(this);
        }

        private void PurchaseProduct()
        {
            Product product = IAPButtonStoreManager.Instance.GetProduct(productId);
            if (product == null)
            {
                Debug.Log("IAPButton: no product '" + productId + "' in the catalogue");
                return;
            }
            IAPButtonStoreManager.Instance.StoreController.InitiatePurchase(product);
        }

        public class IAPButtonStoreManager : IStoreListener
        {
            private static IAPButtonStoreManager instance;
            private int catalogVersion = -1;
            internal readonly List<IAPButton> buttons = new List<IAPButton>();

            public static IAPButtonStoreManager Instance
            {
                get
                {
                    if (instance == null) instance = new IAPButtonStoreManager();
                    if (instance.catalogVersion != ProductCatalog.version) instance.Initialize();
                    return instance;
                }
            }

            public IStoreController StoreController { get; private set; }

            public Product GetProduct(string productID) => StoreController?.products.WithID(productID);

            private void Initialize()
            {
                catalogVersion = ProductCatalog.version;
                var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
                foreach (ProductCatalogItem item in ProductCatalog.LoadDefaultCatalog().allProducts)
                    builder.AddProduct(item.id, item.type, null);
                UnityPurchasing.Initialize(this, builder);
            }

            public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
            {
                StoreController = controller;
            }

            public void OnInitializeFailed(InitializationFailureReason error)
            {
                Debug.Log("IAPButton: store initialisation failed: " + error);
            }

            public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
            {
                Product product = args.purchasedProduct;
                foreach (IAPButton button in buttons.ToArray())
                    if (button && button.productId == product.definition.id)
                        button.onPurchaseComplete?.Invoke(product);
                // Always Complete in this stub, so consumePurchase is never read; Unity IAP's
                // button answers Pending when consumePurchase is false, leaving the purchase
                // unconfirmed.
                return PurchaseProcessingResult.Complete;
            }

            public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
            {
                // A failure is only logged in this stub; Unity IAP's button also invokes its
                // onPurchaseFailed event, which this stub lacks.
                Debug.Log("IAPButton: purchase of '" + product.definition.id + "' failed: " + failureReason);
            }
        }
    }
}
