/*
 * Wraps Unity IAP for the game: one instance survives scene loads, starts store initialization,
 * formats prices, starts purchases and applies bought products. The store controller and
 * extensions are static, so initialization happens once per run, and IsInitialized is true only
 * after OnInitialized has stored both. Results go back through one IPurchaserDelegate:
 * PurchaserInitializingComplete when the store is ready, PurchasingComplete after purchase steps.
 * Price and buy calls made before the store is ready retry initialization instead of failing.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    private IPurchaserDelegate _delegate;

    /// <summary>
    /// Static, so the store connection outlives any single Purchaser object.
    /// </summary>
    private static IStoreController m_StoreController;

    private static IExtensionProvider m_StoreExtensionProvider;

    public static string kProductIDConsumable;

    public static string kProductIDNonConsumable;

    public static string kProductIDSubscription;

    private void Awake()
    {
        // The first instance is kept across scenes; any later one destroys itself.
        if (Purchaser.m_Purchaser == null)
        {
            UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
            Purchaser.m_Purchaser = base.gameObject;
            if (Purchaser.m_StoreController == null)
            {
                this.InitializePurchasing();
            }
        }
        else
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    private void Start()
    {
        // Takes the scene's MainMenuController as delegate, or null when there is none.
        this.SetDelegate(UnityEngine.Object.FindObjectOfType<MainMenuController>());
    }

    public void SetDelegate(IPurchaserDelegate newDelegate)
    {
        this._delegate = newDelegate;
        // Setting a delegate after the store is ready tells it at once, so a menu loaded later
        // still gets its price text.
        if (this._delegate != null && this.IsInitialized())
        {
            this._delegate.PurchaserInitializingComplete();
        }
    }

    public void InitializePurchasing()
    {
        if (this.IsInitialized())
        {
            return;
        }
        if (this._delegate != null)
        {
            this._delegate.PurchaserInitializingComplete();
        }
        ConfigurationBuilder configurationBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Only this non-consumable product is registered with the builder; the result arrives in
        // OnInitialized or OnInitializeFailed.
        configurationBuilder.AddProduct("arcadetd_allmaps", ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, configurationBuilder);
    }

    public bool IsInitialized()
    {
        return Purchaser.m_StoreController != null && Purchaser.m_StoreExtensionProvider != null;
    }

    public string GetNoAdPrice()
    {
        if (Purchaser.m_StoreController != null)
        {
            // Joins currency code, whole part and the last two characters of the price text; a
            // localized price of 4.99 in USD gives "USD 4.99".
            return Purchaser.m_StoreController.products.WithID("arcadetd_allmaps").metadata.isoCurrencyCode + ' ' + Convert.ToInt32(Math.Truncate(Purchaser.m_StoreController.products.WithID("arcadetd_allmaps").metadata.localizedPrice)) + '.' + Purchaser.m_StoreController.products.WithID("arcadetd_allmaps").metadata.localizedPrice.ToString().Substring(Purchaser.m_StoreController.products.WithID("arcadetd_allmaps").metadata.localizedPrice.ToString().Length - 2);
        }
        // Without a store controller, initialization is retried and a placeholder is returned;
        // OnInitialized later notifies the delegate, which can ask again.
        if (Application.internetReachability == NetworkReachability.NotReachable || !this.IsInitialized())
        {
            this.InitializePurchasing();
        }
        return "Purchaser connecting...";
    }

    public string GetCrystalsPrice(int packNumber)
    {
        if (Purchaser.m_StoreController != null)
        {
            // Same format as GetNoAdPrice, for the crystal product whose id ends in packNumber.
            return string.Concat(new object[]
            {
                Purchaser.m_StoreController.products.WithID("skytdcrystals" + packNumber).metadata.isoCurrencyCode,
                ' ',
                Convert.ToInt32(Math.Truncate(Purchaser.m_StoreController.products.WithID("skytdcrystals" + packNumber).metadata.localizedPrice)),
                '.',
                Purchaser.m_StoreController.products.WithID("skytdcrystals" + packNumber).metadata.localizedPrice.ToString().Substring(Purchaser.m_StoreController.products.WithID("skytdcrystals" + packNumber).metadata.localizedPrice.ToString().Length - 2)
            });
        }
        if (Application.internetReachability == NetworkReachability.NotReachable || !this.IsInitialized())
        {
            this.InitializePurchasing();
        }
        return "Purchaser connecting...";
    }

    public void BuyConsumable()
    {
        this.BuyProductID(Purchaser.kProductIDConsumable);
    }

    public void BuyCrystalsPack(int packNumber)
    {
        // Pack number 2 buys the crystal product whose id is the crystal prefix followed by 2.
        this.BuyProductID("skytdcrystals" + packNumber);
    }

    public void BuyNonConsumable()
    {
        this.BuyProductID(Purchaser.kProductIDNonConsumable);
    }

    public void BuySubscription()
    {
        if (this.IsInitialized())
        {
            this.BuyProductID(Purchaser.kProductIDSubscription);
            return;
        }
        // When the store is not ready, the delegate is told the purchase step ended without
        // buying.
        this._delegate.PurchasingComplete();
    }

    private void BuyProductID(string productId)
    {
        if (this.IsInitialized())
        {
            Product product = Purchaser.m_StoreController.products.WithID(productId);
            // A product missing from the store catalog or not purchasable gives null or false here
            // and leads to a new initialization attempt.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Concat(new object[]
                {
                    "Purchasing product asychronously: '",
                    product.definition.id,
                    "'",
                    Environment.NewLine
                }));
                // InitiatePurchase only starts the store flow; the product is applied later in
                // ProcessPurchase, while the delegate is told right away.
                Purchaser.m_StoreController.InitiatePurchase(product);
                this._delegate.PurchasingComplete();
                return;
            }
            Debug.Log("BuyProductID: FAIL. Product not found or not available for purchase");
            this.InitializePurchasing();
            return;
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            this.InitializePurchasing();
            return;
        }
    }

    public void RestorePurchases()
    {
        if (!this.IsInitialized())
        {
            AnalyticsManager.Instance.LogCustomEvent("UI_ERROR", "Restore - not initialized");
            return;
        }
        // Restoring runs only on Apple platforms; the callback just logs, and restored products
        // come back through ProcessPurchase.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS)
        {
            Debug.Log("RestorePurchases started ...");
            IAppleExtensions extension = Purchaser.m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            extension.RestoreTransactions(delegate(bool result)
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
            this._delegate.PurchasingComplete();
            return;
        }
        AnalyticsManager.Instance.LogCustomEvent("UI_ERROR", "Restore - wrong platform");
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        // Both must be set for IsInitialized to turn true.
        Purchaser.m_StoreController = controller;
        Purchaser.m_StoreExtensionProvider = extensions;
        if (this._delegate != null)
        {
            this._delegate.PurchaserInitializingComplete();
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Only logs; the statics stay null, so later price or buy calls start initialization
        // again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (string.Equals(args.purchasedProduct.definition.id, Purchaser.kProductIDConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (string.Equals(args.purchasedProduct.definition.id, "skytdcrystals1", StringComparison.Ordinal))
        {
            // Crystal packs 1, 2 and 3 add 1000, 4000 and 18000 crystals.
            GameDataController.Instance.AddCrystals(1000);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, "skytdcrystals2", StringComparison.Ordinal))
        {
            GameDataController.Instance.AddCrystals(4000);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, "skytdcrystals3", StringComparison.Ordinal))
        {
            GameDataController.Instance.AddCrystals(18000);
        }
        else
        {
            // Product ids match by exact ordinal comparison; an id that matches none of the known
            // products is logged and still completed.
            if (!string.Equals(args.purchasedProduct.definition.id, Purchaser.kProductIDNonConsumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
                if (this._delegate != null)
                {
                    this._delegate.PurchasingComplete();
                }
                return PurchaseProcessingResult.Complete;
            }
            // Buying the non-consumable saves adsOn as 0 in PlayerPrefs.
            PlayerPrefs.SetInt("adsOn", 0);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        if (this._delegate != null)
        {
            this._delegate.PurchasingComplete();
        }
        // Complete tells Unity IAP the purchase is finished and need not be delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Only logs the store-specific id and reason; the delegate is not called on failure.
        Debug.Log(string.Concat(new object[]
        {
            "OnPurchaseFailed: FAIL. Product: '",
            product.definition.storeSpecificId,
            "', PurchaseFailureReason: ",
            failureReason
        }));
    }

    /// <summary>
    /// Sets the product id strings before any use of the type; ProcessPurchase and BuyCrystalsPack
    /// use literals equal to the crystal ids.
    /// </summary>
    static Purchaser()
    {
        Purchaser.kProductIDConsumable = "consumable";
        Purchaser.kProductIDNonConsumable = "arcadetd_allmaps";
        Purchaser.kProductIDSubscription = "subscription";
        Purchaser.kProductIDCrystalsSmall = "skytdcrystals1";
        Purchaser.kProductIDCrystalsMedium = "skytdcrystals2";
        Purchaser.kProductIDCrystalsLarge = "skytdcrystals3";
        Purchaser.kProductNameAppleSubscription = "com.unity3d.subscription.new";
        Purchaser.kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";
    }

    private static GameObject m_Purchaser;

    public static string kProductIDCrystalsSmall;

    public static string kProductIDCrystalsMedium;

    public static string kProductIDCrystalsLarge;

    private static string kProductNameAppleSubscription;

    private static string kProductNameGooglePlaySubscription;
}
