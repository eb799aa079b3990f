/*
 * Holds the in-app purchase types that the store wrappers share: an error that carries a portable
 * code plus the store's own native code and domain, the product description passed into each store
 * call, and the per-product result of a restore. The Google wrapper maps store responses onto
 * these codes; for example, response 7 becomes PURCHASE_ERROR_ALREADY_ENTITLED (10).
 */
using UnityEngine;
using System;

namespace Rentavel
{
	public class GBInAppPurchaseError : Exception
	{
		// --- Error Code Constants

		public const int UNKNOWN_ERROR = -1;

		public const int NATIVE_INITIALIZATION_ERROR = 	0;
		public const int INITIALIZATION_ALREADY_IN_PROGRESS = 1;

		public const int PURCHASE_ERROR_UNKNOWN = 2;
 	 	public const int PURCHASE_ERROR_INVALID_CLIENT = 3;
		public const int PURCHASE_ERROR_USER_CANCELLED = 4;
		public const int PURCHASE_ERROR_PAYMENT_INVALID = 5;
		public const int PURCHASE_ERROR_PAYMENTS_NOT_ALLOWED = 6;
		public const int PURCHASE_ERROR_PRODUCT_NOT_AVAILABLE = 7;
		public const int PURCHASE_ERROR_TRANSACTION_NOT_ATTEMPTED = 8;
		public const int RESTORE_ERROR = 9;
		public const int PURCHASE_ERROR_ALREADY_ENTITLED = 10;

		/// <summary>
		/// Codes the store wrappers report besides the ones above.
		/// </summary>
		public static class ERROR_CODE
		{
			/// <summary>
			/// An alias of PURCHASE_ERROR_ALREADY_ENTITLED, so both names compare equal to 10.
			/// </summary>
			public const int ALREADY_PURCHASED_BUT_NOT_OWNED = PURCHASE_ERROR_ALREADY_ENTITLED;
			/// <summary>
			/// The purchase waits for approval; the Google store never reports it.
			/// </summary>
			public const int DEFERRED_PURCHASE = 11;
		}

		// --- Public Interface

		public GBInAppPurchaseError (string message, int code = UNKNOWN_ERROR, string domain = "Rentavel", int nativeCode = UNKNOWN_ERROR)
			: base (message)
		{
			Code = code;
			Domain = domain;
			NativeCode = nativeCode;
		}

		public int Code { get; private set; }
		public int NativeCode { get; private set; }
		public string Domain { get; private set; }

		public override string ToString ()
		{
			return "GBInAppPurchaseError: " + Message + "; code=" + Code + "; " + Domain + "; nativeCode=" + NativeCode;
		}
	}

	public class GBProductData 
	{
		public GBProductData (string id, bool consumable)
		{
			ProductID = id;
			IsConsumable = consumable;
		}

		public string ProductID { get; private set; }
		public bool IsConsumable { get; private set; }

		/// <summary>
		/// Scans linearly and returns the first entry whose id matches exactly, or null when none
		/// does; the Google restore treats that null as an unknown sku.
		/// </summary>
		public static GBProductData GetProductById(GBProductData[] products, string id)
		{
			for(int i = 0; i < products.Length; ++i)
			{
				if(products[i].ProductID == id)
				{
					return products[i];
				}
			}
			return null;
		}
	}

	public class GBRestoredProduct
	{
		private string _productID;
		private int _quantity;

		/// <summary>
		/// The Google restore always records a quantity of 1 for each restored sku, and the test
		/// store restores nothing.
		/// </summary>
		public GBRestoredProduct(string productID, int quantity)
		{
			_productID = productID;
			_quantity = quantity;
		}

		public string ProductID()
		{
			return _productID;
		}
		public int Quantity()
		{
			return _quantity;
		}

	}
}
