/*
 * Sets up Unity IAP with one non-consumable product that disables ads and six consumable boost and
 * gold products, each registered under the same id for Google Play. Start initialises only while
 * the shared static store controller is still null. OnInitialized stores the controller and the
 * extension provider, which the buy and restore calls check first, and sets whether ads are
 * needed. The Buy methods start asynchronous purchases that end in ProcessPurchase or
 * OnPurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// These ids are passed to the builder and compared in ProcessPurchase, so each must match
        /// in both places.
        /// </summary>
        private static string productIdAdsDisable = "com.velnetix.farmingsimulator.ads.disable";

        private static string productIdBoost3 = "com.velnetix.farmingsimulator.boost.3";
        private static string productIdBoost10 = "com.velnetix.farmingsimulator.boost.10";
        private static string productIdBoost25 = "com.velnetix.farmingsimulator.boost.25";

        private static string productIdGold8000 = "com.velnetix.farmingsimulator.gold.8000";
        private static string productIdGold15000 = "com.velnetix.farmingsimulator.gold.15000";
        private static string productIdGold35000 = "com.velnetix.farmingsimulator.gold.35000";

        /// <summary>
        /// Public so the shop screen can read products through it; set only in OnInitialized.
        /// </summary>
        public static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        private void Start()
        {
            // The static fields outlive this object, so a later Purchaser instance skips setup
            // once a controller exists.
            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
        }

        public void InitializePurchasing() 
        {
            // Both static references must be set; the controller alone does not count as
            // initialised.
            if (IsInitialized())
            {
                return;
            }
           // Each AddProduct below gives the product type and its store-specific id for Google
           // Play.
           var builder = ConfigurationBuilder.Instance( StandardPurchasingModule.Instance() );

            builder.AddProduct(productIdAdsDisable, ProductType.NonConsumable, new IDs()
            {
                { productIdAdsDisable, GooglePlay.Name }
            });

            builder.AddProduct(productIdBoost3, ProductType.Consumable, new IDs()
            {
                { productIdBoost3, GooglePlay.Name }
            });

             builder.AddProduct(productIdBoost10, ProductType.Consumable, new IDs()
            {
                { productIdBoost10, GooglePlay.Name }
            });

             builder.AddProduct(productIdBoost25, ProductType.Consumable, new IDs()
            {
                { productIdBoost25, GooglePlay.Name }
            });

             builder.AddProduct(productIdGold8000, ProductType.Consumable, new IDs()
            {
                { productIdGold8000, GooglePlay.Name }
            });

             builder.AddProduct(productIdGold15000, ProductType.Consumable, new IDs()
            {
                { productIdGold15000, GooglePlay.Name }
            });

             builder.AddProduct(productIdGold35000, ProductType.Consumable, new IDs()
            {
                { productIdGold35000, GooglePlay.Name }
            });

            // Asynchronous: the result arrives later in OnInitialized or OnInitializeFailed on
            // this object.
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }
    
        public void BuyAdsDisable()
        {
            BuyProductID(productIdAdsDisable);
        }

        public void BuyBoost3()
        {
            BuyProductID(productIdBoost3);
        }

        public void BuyBoost10()
        {
            BuyProductID(productIdBoost10);
        }

        public void BuyBoost25()
        {
            BuyProductID(productIdBoost25);
        }

        public void BuyGold8000()
        {
            BuyProductID(productIdGold8000);
        }

        public void BuyGold15000()
        {
            BuyProductID(productIdGold15000);
        }

        public void BuyGold35000()
        {
            BuyProductID(productIdGold35000);
        }

        /// <summary>
        /// Requires initialisation and a product that is available to purchase. Every failure,
        /// including an exception from the store, is only logged, so callers get no result back.
        /// </summary>
        void BuyProductID(string productId)
        {
            try
            {
                if (IsInitialized())
                {
                    Product product = m_StoreController.products.WithID(productId);

                    if (product != null && product.availableToPurchase)
                    {
                        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                        // Completion comes through ProcessPurchase and failure through
                        // OnPurchaseFailed.
                        m_StoreController.InitiatePurchase(product);
                    }
                    else
                    {
                        Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    }
                }
                else
                {
                    Debug.Log("BuyProductID FAIL. Not initialized.");
                }
            }
            catch (Exception e)
            {
                Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
            }
        }

        /// <summary>
        /// Restoring is attempted only on iOS and macOS players through the Apple extension; on
        /// other platforms it just logs.
        /// </summary>
        public void RestorePurchases()
        {
            if (!IsInitialized())
            {
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                Debug.Log("RestorePurchases started ...");

                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

                // The callback only reports whether the restore request succeeded; restored
                // products arrive through ProcessPurchase.
                apple.RestoreTransactions((result) =>
                {
                    Debug.Log("RestorePurchases continuing: " + result +
                        ". If no further messages, no purchases available to restore.");
                });
            }
            else
            {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("OnInitialized: PASS");

            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;

            // Ads stay on unless the ad-removal product has a receipt; DataController.Instance
            // must exist when initialisation finishes.
            Farming.DataController.Instance.isNeedAds = !m_StoreController.products.WithID(productIdAdsDisable).hasReceipt;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }

        /// <summary>
        /// Every branch only logs, and Complete is returned for recognised and unknown products
        /// alike, so the store treats each purchase as finished.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            if (String.Equals(args.purchasedProduct.definition.id, productIdAdsDisable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            else if (String.Equals(args.purchasedProduct.definition.id, productIdBoost3, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            else if (String.Equals(args.purchasedProduct.definition.id, productIdBoost10, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            else if (String.Equals(args.purchasedProduct.definition.id, productIdBoost25, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            else if (String.Equals(args.purchasedProduct.definition.id, productIdGold8000, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            else if (String.Equals(args.purchasedProduct.definition.id, productIdGold15000, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            else if (String.Equals(args.purchasedProduct.definition.id, productIdGold35000, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            else
            {
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }

            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // Logs the store-specific id, which can differ from the definition id used elsewhere.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                product.definition.storeSpecificId, failureReason));
        }
    }
}
