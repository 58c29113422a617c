// Stand-in for Unity IAP (UnityEngine.Purchasing, UnityEngine.Purchasing.Extension): a store that initialises with the
// products the builder adds and answers every purchase unpaid; restore answers as on a platform without it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing.Extension
{
	public interface IStoreExtension { }
}

namespace UnityEngine.Purchasing
{
	using UnityEngine.Purchasing.Extension;

	public enum ProductType { NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly List<(string id, ProductType type)> products = new List<(string, ProductType)>();
		public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add((id, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
	}

	public class ProductMetadata
	{
		/// <summary>A neutral placeholder price; "XXX" is the ISO 4217 code for "no currency".</summary>
		public string localizedPriceString { get; internal set; } = "0.99";
		public string isoCurrencyCode { get; internal set; } = "XXX";
		public string localizedDescription { get; internal set; } = "Stand-in product";
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; } = new ProductMetadata();
		public bool availableToPurchase { get; internal set; } = true;
	}

	public class ProductCollection
	{
		public Product[] all { get; internal set; }
		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public static class UnityPurchasing
	{
		/// <summary>The store answers on a later frame: OnInitialized with the builder's products.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new StandInStore(listener, builder);
			Runtime.Later(() =>
			{
				if (listener is Object o && o == null) return;
				StandInStore.Current = store;
				listener.OnInitialized(store, store);
			});
		}
	}

	/// <summary>Not a Unity API. The store: every purchase is answered unpaid (PaymentDeclined) on a later frame;
	/// no Apple restore (the platform is Linux; if asked, it restores nothing). Only a test completes a purchase.</summary>
	public sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		/// <summary>The store last initialised.</summary>
		public static StandInStore Current { get; internal set; }
		readonly IStoreListener listener;
		public ProductCollection products { get; }

		internal StandInStore(IStoreListener listener, ConfigurationBuilder builder)
		{
			this.listener = listener;
			products = new ProductCollection { all = builder.products.Select(p => new Product { definition = new ProductDefinition { id = p.id, storeSpecificId = p.id } }).ToArray() };
		}

		public void InitiatePurchase(Product product)
		{
			Runtime.Log("[store] purchase of " + product.definition.id + " answered unpaid");
			Runtime.Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
		}

		public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;

		public void RestoreTransactions(Action<bool> callback) => Runtime.Later(() => callback(false));

		/// <summary>Test-only: completes a purchase of the product as if paid, calling the listener's ProcessPurchase now.
		/// Nothing in the program calls it.</summary>
		public static PurchaseProcessingResult CompletePurchaseForTest(string productId)
		{
			var product = Current?.products.WithID(productId) ?? throw new InvalidOperationException("The store is not initialised or has no product " + productId);
			return Current.listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		}
	}
}
