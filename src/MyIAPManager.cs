using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityMyGoogleAds;

namespace UnityIAPManager
{
    /// <summary>
    /// Singleton of the Init scene that survives scene loads; it sells the one remove-ads product
    /// and restores it. Only a completed purchase or restore stores RemoveAd.
    /// </summary>
    public class MyIAPManager : MonoBehaviour, IStoreListener
    {
        public const string PRODUCT_REMOVE_ADS = "remove_ads";

        public static MyIAPManager _Instance = null;

        IStoreController _storeController;

        IExtensionProvider _extensionProvider;

        /// <summary>
        /// Counts the products given back by the restore in progress, so that a restore that finds
        /// nothing can say so.
        /// </summary>
        int _restoredCount = 0;

        bool _isRestoring = false;

        void Awake()
        {
            // Make sure MyIAPManager is a singleton.
            if (_Instance == null)
            {
                _Instance = this;
                DontDestroyOnLoad(this);
                InitializePurchasing();
            }
            else if (_Instance.Equals(this) == false)
            {
                Destroy(this.gameObject);
            }
        }

        bool IsInitialized()
        {
            return _storeController != null && _extensionProvider != null;
        }

        void InitializePurchasing()
        {
            if (IsInitialized())
                return;

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(PRODUCT_REMOVE_ADS, ProductType.NonConsumable);
            UnityPurchasing.Initialize(this, builder);
        }

        public void BuyRemoveAds()
        {
            if (!IsInitialized())
            {
                Debug.Log("-> Buy Remove Ads FAIL. Store is not initialized !");
                return;
            }

            Product product = _storeController.products.WithID(PRODUCT_REMOVE_ADS);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log("-> Purchasing product: " + product.definition.id);
                _storeController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("-> Buy Remove Ads FAIL. Product is not found or not available for purchase !");
            }
        }

        public void RestorePurchases()
        {
            if (!IsInitialized())
            {
                Debug.Log("-> Restore Purchases FAIL. Store is not initialized !");
                return;
            }

#if UNITY_IOS
            Debug.Log("-> Restore Purchases started ...");
            _restoredCount = 0;
            _isRestoring = true;
            var apple = _extensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                _isRestoring = false;
                if (!result)
                    Debug.Log("-> Restore Purchases FAIL !");
                else if (_restoredCount == 0)
                    Debug.Log("-> Restore Purchases done: nothing to restore.");
                else
                    Debug.Log("-> Restore Purchases done: " + _restoredCount + " restored.");
            });
#else
            Debug.Log("-> Restore Purchases FAIL. Not supported on this platform !");
#endif
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("-> IAP Init Ready !");
            _storeController = controller;
            _extensionProvider = extensions;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("-> IAP Init FAIL: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            string productId = args.purchasedProduct.definition.id;
            if (String.Equals(productId, PRODUCT_REMOVE_ADS, StringComparison.Ordinal))
            {
                if (_isRestoring)
                {
                    _restoredCount++;
                    Debug.Log("-> Restored product: " + productId);
                }
                else
                {
                    Debug.Log("-> Purchase complete: " + productId);
                }

                PlayerPrefs.SetInt("RemoveAd", 1);

                if (AdMobManager._Instance != null)
                {
                    AdMobManager._Instance.DisableAds();
                }

                // Only the loaded screen gets the news: the menu or the game, never both.
                IndexController indexController = FindObjectOfType<IndexController>();
                if (indexController != null)
                {
                    indexController.OnRemoveAdsSuccess();
                }

                GameMenuManager gameMenuManager = FindObjectOfType<GameMenuManager>();
                if (gameMenuManager != null)
                {
                    gameMenuManager.OnRemoveAdsSuccess();
                }
            }
            else
            {
                Debug.Log("-> Unrecognized product: " + productId);
            }

            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            string productId = product != null ? product.definition.id : "(none)";
            Debug.Log(string.Format("-> Purchase FAIL. Product: {0}, reason: {1}. Nothing changed.", productId, failureReason));
        }
    }
}
