/*
 * Sells four diamond packs and a no-ads item through Unity IAP. Start registers the products and
 * begins initialization. OnInitialized stores the controller and the extension provider and fills
 * the static price strings; until then, buying and restoring only log a message. BuyConsumable and
 * BuyNonConsumable turn an amount or the no-ads item into a product id. ProcessPurchase turns the
 * id of a confirmed purchase back into diamonds for CanvasUI or the no-ads flag for
 * OBMENOAdsManager.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
    /// <summary>
    /// Store purchases through Unity IAP: four diamond packs and the no-ads item. Kept across scenes.
    /// A purchase pays only when the store confirms it in ProcessPurchase.
    /// </summary>
    public class OBMENO_Purchaser : MonoBehaviour, IStoreListener
    {
        public static OBMENO_Purchaser instance;

        /// <summary>
        /// These are localized prices for the store buttons. They stay empty until OnInitialized
        /// sets them from the store metadata.
        /// </summary>
        public static string price1500d = string.Empty;
        public static string price5000d = string.Empty;
        public static string price10000d = string.Empty;
        public static string price30000d = string.Empty;
        public static string priceNOADS = string.Empty;

        const string productDiamonds = "diamonds_";
        const string productNoAds = "no_ads";
        /// <summary>
        /// Each pack becomes the product id "diamonds_" plus its amount, for example
        /// "diamonds_1500", so the amount can be read back out of the id.
        /// </summary>
        readonly int[] packs = { 1500, 5000, 10000, 30000 };

        IStoreController m_StoreController;
        IExtensionProvider m_StoreExtensionProvider;

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        void Start()
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (int diamonds in packs)
            {
                builder.AddProduct(productDiamonds + diamonds, ProductType.Consumable);
            }
            // No-ads is non-consumable, so the store keeps it owned and it can be restored. The
            // packs are consumable and can be bought again.
            builder.AddProduct(productNoAds, ProductType.NonConsumable);
            UnityPurchasing.Initialize(this, builder);
        }

        public void BuyConsumable(int diamonds)
        {
            BuyProductID(productDiamonds + diamonds);
        }

        public void BuyNonConsumable()
        {
            BuyProductID(productNoAds);
        }

        void BuyProductID(string productId)
        {
            if (m_StoreController == null)
            {
                Debug.Log("OBMENO_Purchaser: store not initialized");
                return;
            }

            Product product = m_StoreController.products.WithID(productId);
            // An unknown id and a product the store reports as unavailable both end in the same
            // log message, and no purchase is started.
            if (product != null && product.availableToPurchase)
            {
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("OBMENO_Purchaser: product not available: " + productId);
            }
        }

        public void RestorePurchases()
        {
            if (m_StoreExtensionProvider == null)
            {
                Debug.Log("OBMENO_Purchaser: store not initialized");
                return;
            }
            // Restoring goes through the IAppleExtensions extension, and the callback only logs
            // the result.
            m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions((result) => {
                Debug.Log("OBMENO_Purchaser: restore finished: " + result);
            });
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;

            price1500d = GetPriceString(productDiamonds + 1500);
            price5000d = GetPriceString(productDiamonds + 5000);
            price10000d = GetPriceString(productDiamonds + 10000);
            price30000d = GetPriceString(productDiamonds + 30000);
            priceNOADS = GetPriceString(productNoAds);
        }

        string GetPriceString(string productId)
        {
            return m_StoreController.products.WithID(productId).metadata.localizedPriceString;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("OBMENO_Purchaser: initialization failed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            string id = args.purchasedProduct.definition.id;

            if (id.Equals(productNoAds))
            {
                OBMENOAdsManager.instance.SetNoAds();
            }
            else if (id.StartsWith(productDiamonds))
            {
                // The amount is the part of the id after the prefix, so "diamonds_5000" gives
                // 5000. An id that matches neither branch is still returned as complete.
                CanvasUI.instance.AddDiamonds("HAF!666&", int.Parse(id.Substring(productDiamonds.Length)));
            }

            // Complete tells Unity IAP the purchase is finished, so it is not delivered to
            // ProcessPurchase again.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log("OBMENO_Purchaser: purchase failed: " + product.definition.id + " " + failureReason);
        }
    }
}
