/*
 * Typed wrapper over BillingManagerBase. Each Products value is passed by its enum name, which is
 * the key that GetPropertyByName, Purchase and IsProductPurchased take.
 */
using System;
using UnityEngine;

namespace OBTAVEL.IAP
{
	public class BillingManager : BillingManagerBase
	{
		public static ProductProperties GetProperty(Products product)
		{
			return BillingManagerBase.GetPropertyByName(product.ToString());
		}

		public static ProductType GetProductType(Products prod)
		{
			return BillingManager.GetProperty(prod).type;
		}

		public static string GetProductSku(Products prod)
		{
			return BillingManager.GetProperty(prod).sku;
		}

		public static Products GetProduct(string sku_alias)
		{
			// Reverse lookup from a SKU or alias to the enum, with Products.Empty given to ToEnum
			// as the fallback.
			return BillingManagerBase.GetPropertyBySku(sku_alias).product.ToEnum<Products>(Products.Empty);
		}
		public static void Purchase(Products product)
		{
			BillingManagerBase.Purchase(product.ToString());
		}

		[Obsolete("Use Purchase(Products product) instead.")]
		public static void PurchaseSubscription(Products product)
		{
			BillingManager.Purchase(product);
		}

		public static bool IsProductPurchased(Products prod)
		{
			return BillingManagerBase.IsProductPurchased(prod.ToString());
		}
	}
}
