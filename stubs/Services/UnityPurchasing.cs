// Stand-in for Unity IAP's UnityPurchasing and store: Initialize always succeeds with the configured products,
// priced $0.99, $1.99, ... in the order added. No payment can be made here: a purchase answers
// OnPurchaseFailed(PaymentDeclined), unless a test itself sets UnityPurchasing.TestPaid (nothing in the
// program does), in which case ProcessPurchase is called. Restoring finds nothing to restore.
using System;
using System.Globalization;

namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		// For tests only: makes purchases succeed.
		public static bool TestPaid;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Product[] products = new Product[builder.products.Count];
			for (int i = 0; i < products.Length; i++)
			{
				string price = "$" + (0.99m + i).ToString(CultureInfo.InvariantCulture);
				products[i] = new Product(builder.products[i], new ProductMetadata(price));
			}
			Store store = new Store(listener, new ProductCollection(products));
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;

			public ProductCollection products { get; private set; }

			public Store(IStoreListener listener, ProductCollection products)
			{
				this.listener = listener;
				this.products = products;
			}

			public void InitiatePurchase(Product product)
			{
				if (TestPaid)
				{
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				}
				else
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}

			public T GetExtension<T>()
			{
				return this is T extension ? extension : default(T);
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				callback(true);
			}
		}
	}
}
