// Stand-in for Unity IAP (UnityEngine.Purchasing): the store holds the products it is given and
// answers every purchase unpaid (PaymentDeclined). Nothing here can make a purchase succeed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum InitializationFailureReason { PurchasingUnavailable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined }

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

	public interface IExtensionProvider { }

	public class ProductDefinition
	{
		public readonly string id, storeSpecificId;
		public ProductDefinition(string id) { this.id = storeSpecificId = id; }
	}

	public class Product
	{
		public readonly ProductDefinition definition;
		public readonly bool availableToPurchase;
		public Product(ProductDefinition definition, bool availableToPurchase) { this.definition = definition; this.availableToPurchase = availableToPurchase; }
	}

	public class ProductCollection
	{
		readonly List<Product> all;
		public ProductCollection(List<Product> all) { this.all = all; }
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public readonly Product purchasedProduct;
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		/// <summary>
		/// The product type is ignored and every product is marked available to purchase; Unity IAP
		/// keeps the type and takes availability from the store.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new Product(new ProductDefinition(id), true)); return this; }
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Engine.Say("store ready");
			// OnInitialized runs at once, inside Initialize; Unity IAP calls it later, after the
			// store answers.
			listener.OnInitialized(new Store(listener, new ProductCollection(builder.products)), new Store(listener, null));
		}

		class Store : IStoreController, IExtensionProvider
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; }
			public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

			public void InitiatePurchase(Product product)
			{
				Engine.Say("store purchase " + product.definition.id + " declined");
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
