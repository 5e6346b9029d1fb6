// Stand-in for Unity IAP (UnityEngine.Purchasing), written for this project: no store can be reached here.
// It answers unpaid, always: initialization succeeds at the end of the frame, with the products added, and every
// InitiatePurchase is answered with OnPurchaseFailed (PaymentDeclined). Nothing here calls ProcessPurchase.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { }

    public enum ProductType { NonConsumable }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase;
        public Product(string id) { definition = new ProductDefinition { id = id, storeSpecificId = id }; availableToPurchase = true; }
    }

    public class ProductCollection
    {
        internal List<Product> lista = new List<Product>();
        public Product WithID(string id) { return lista.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal ProductCollection produtos = new ProductCollection();
        /// <summary>
        /// The module is ignored here; in Unity IAP it supplies the stores that the builder is set
        /// up for.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule modulo) { return new ConfigurationBuilder(); }
        /// <summary>
        /// The product type is dropped here; Unity IAP keeps it in the product's definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType tipo) { produtos.lista.Add(new Product(id)); return this; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Motor.fimDoQuadro.Add(() => listener.OnInitialized(new Loja { listener = listener, products = builder.produtos }, new Extensoes()));
        }

        class Extensoes : IExtensionProvider { }

        class Loja : IStoreController
        {
            internal IStoreListener listener;
            public ProductCollection products { get; internal set; }
            public void InitiatePurchase(Product product)
            {
                Debug.Log("Store stand-in: nothing here can pay; the purchase of '" + product.definition.id + "' is declined.");
                // The failure reaches the listener inside this call, before InitiatePurchase
                // returns; Unity IAP answers later, when the store replies.
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
