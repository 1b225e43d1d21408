// Stand-in for Unity IAP's ConfigurationBuilder and StandardPurchasingModule: collects the product
// definitions for the local store (see UnityPurchasing), which answers as the Google Play store.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeId = id;
			foreach (KeyValuePair<string, string> pair in storeIDs)
			{
				if (pair.Key == "GooglePlay")
				{
					storeId = pair.Value;
				}
			}
			products.Add(new ProductDefinition(id, storeId));
			return this;
		}
	}
}
