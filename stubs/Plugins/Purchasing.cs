// Stand-in for Unity IAP (the 1.x IStoreListener API). The store initializes with the products the
// builder names, each at its price in StorePrices.txt, and answers every purchase unpaid
// (OnPurchaseFailed); restoring finds nothing.
// Only a test's own call to StandInStore.ApprovePurchase completes a purchase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule
	{
	}
}

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription,
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending,
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown,
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown,
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension
	{
	}

	public interface IStoreConfiguration
	{
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IGooglePlayConfiguration : IStoreConfiguration
	{
		void SetPublicKey(string key);
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
			{
				ids.Add(new KeyValuePair<string, string>(id, store));
			}
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return ids.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ids.GetEnumerator();
		}
	}

	public class ConfigurationBuilder : IGooglePlayConfiguration
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		/// <summary>
		/// The modules are ignored here; in Unity IAP they choose the store implementation.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public T Configure<T>() where T : IStoreConfiguration
		{
			return (T)(object)this;
		}

		/// <summary>
		/// Ignored in this stub; Google Play uses the key to check purchase signatures.
		/// </summary>
		public void SetPublicKey(string key)
		{
		}

		/// <summary>
		/// The store-specific IDs are dropped here, so each product goes to the store under its own
		/// id; Unity IAP uses those IDs to map it per store.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		public bool availableToPurchase { get; internal set; }
	}

	public class ProductCollection
	{
		public Product[] all { get; internal set; }

		public Product WithID(string id)
		{
			return all.FirstOrDefault(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product product)
		{
			purchasedProduct = product;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>
		/// Calls OnInitialized before returning; Unity IAP initializes asynchronously and can
		/// report OnInitializeFailed instead.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInStore store = new StandInStore(listener, builder.products);
			StandInStore.current = store;
			listener.OnInitialized(store, store);
		}
	}

	// The local store: it lists the products at the prices of its catalogue, declines every
	// purchase, and restores nothing.
	public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		internal static StandInStore current;

		readonly IStoreListener listener;

		public ProductCollection products { get; private set; }

		internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
		{
			this.listener = listener;
			Dictionary<string, string> prices = new Dictionary<string, string>();
			using (System.IO.StreamReader reader = new System.IO.StreamReader(typeof(StandInStore).Assembly.GetManifestResourceStream("StorePrices.txt")))
			{
				string strLine;
				while ((strLine = reader.ReadLine()) != null)
				{
					string[] cells = strLine.Split('\t');
					if (cells.Length == 2)
					{
						prices[cells[0]] = cells[1];
					}
				}
			}
			// A product whose id StorePrices.txt lacks throws KeyNotFoundException here, where
			// Unity IAP would leave it unavailable; every listed one is available.
			products = new ProductCollection
			{
				all = definitions.Select(d => new Product { definition = d, metadata = new ProductMetadata { localizedPriceString = prices[d.id] }, availableToPurchase = true }).ToArray(),
			};
		}

		public void InitiatePurchase(Product product)
		{
			Engine.Print("purchase", product.definition.id + " declined");
			listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return (T)(object)this;
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			callback(true);
		}

		// For tests only: completes a purchase as a paying store would.
		public static PurchaseProcessingResult ApprovePurchase(string productId)
		{
			return current.listener.ProcessPurchase(new PurchaseEventArgs(current.products.WithID(productId)));
		}
	}
}
