// Stand-in for Unity IAP (UnityEngine.Purchasing), a store that answers unpaid (not its code; only what the game needs): prices come from store-products.txt, every purchase is declined.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine.Purchasing;

public enum ProductType
{
    Consumable, NonConsumable, Subscription
}

public enum PurchaseProcessingResult
{
    Complete, Pending
}

public enum InitializationFailureReason
{
    PurchasingUnavailable, NoProductsAvailable, AppNotKnown
}

public enum PurchaseFailureReason
{
    PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
}

public interface IStoreListener
{
    void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    void OnInitializeFailed(InitializationFailureReason error);
    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
}

public interface IStoreController
{
    ProductCollection products { get; }
    void InitiatePurchase(Product product);
}

public interface IStoreExtension
{
}

public interface IAppleExtensions : IStoreExtension
{
    void RestoreTransactions(Action<bool> callback);
}

public interface IExtensionProvider
{
    T GetExtension<T>() where T : IStoreExtension;
}

public interface IPurchasingModule
{
}

public class StandardPurchasingModule : IPurchasingModule
{
    public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
}

public class ConfigurationBuilder
{
    internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

    /// <summary>
    /// The modules passed in are ignored here; in Unity IAP they choose which store is used.
    /// </summary>
    public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

    public ConfigurationBuilder AddProduct(string id, ProductType type)
    {
        definitions.Add(new ProductDefinition(id, type));
        return this;
    }
}

public class ProductDefinition
{
    public string id { get; }
    public string storeSpecificId { get; }
    public ProductType type { get; }

    /// <summary>
    /// Here storeSpecificId always equals id, while Unity IAP lets a product have a different id
    /// for each store.
    /// </summary>
    public ProductDefinition(string id, ProductType type) => (this.id, storeSpecificId, this.type) = (id, id, type);
}

public class ProductMetadata
{
    public string isoCurrencyCode { get; }
    public decimal localizedPrice { get; }

    /// <summary>
    /// The price string and title are dropped here; the Unity class keeps them as
    /// localizedPriceString and localizedTitle.
    /// </summary>
    public ProductMetadata(string priceString, string title, string currencyCode, decimal localizedPrice)
    {
        (isoCurrencyCode, this.localizedPrice) = (currencyCode, localizedPrice);
    }
}

public class Product
{
    public ProductDefinition definition { get; }
    public ProductMetadata metadata { get; }
    public bool availableToPurchase { get; }

    public Product(ProductDefinition definition, ProductMetadata metadata, bool availableToPurchase)
    {
        (this.definition, this.metadata, this.availableToPurchase) = (definition, metadata, availableToPurchase);
    }
}

public class ProductCollection
{
    public Product[] all { get; }

    public ProductCollection(Product[] all) => this.all = all;

    public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
}

public class PurchaseEventArgs
{
    public Product purchasedProduct { get; }

    public PurchaseEventArgs(Product purchasedProduct) => this.purchasedProduct = purchasedProduct;
}

/// <summary>Initialize reads the product list (lines "id TAB currency TAB price") and answers at once.</summary>
public static class UnityPurchasing
{
    public static string ProductsFile = Path.Combine(AppContext.BaseDirectory, "store-products.txt");

    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
    {
        Dictionary<string, string[]> list = new Dictionary<string, string[]>();
        if (File.Exists(ProductsFile))
        {
            foreach (string line in File.ReadAllLines(ProductsFile))
            {
                string[] p = line.Split('\t');
                if (p.Length == 3 && !line.StartsWith("#"))
                {
                    list[p[0]] = p;
                }
            }
        }
        Product[] products = builder.definitions.Select(d => list.TryGetValue(d.id, out string[] p)
            ? new Product(d, new ProductMetadata(p[2] + " " + p[1], d.id, p[1], decimal.Parse(p[2], CultureInfo.InvariantCulture)), true)
            : new Product(d, new ProductMetadata("", d.id, "", 0m), false)).ToArray();
        if (!products.Any(p => p.availableToPurchase))
        {
            listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            return;
        }
        Store store = new Store(listener, new ProductCollection(products));
        // The listener is called synchronously, inside Initialize. Unity IAP calls it later, once
        // the store has replied.
        listener.OnInitialized(store, store);
    }

    private sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener _listener;

        public Store(IStoreListener listener, ProductCollection products) => (_listener, this.products) = (listener, products);

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            Engine.Print("[store] purchase declined " + product.definition.id);
            _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;

        public void RestoreTransactions(Action<bool> callback)
        {
            Engine.Print("[store] restore: nothing to restore");
            // Success is reported at once. Unity's Apple extension first asks the App Store and
            // replays restored purchases through ProcessPurchase.
            callback?.Invoke(true);
        }
    }
}
