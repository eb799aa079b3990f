using System.Collections.Generic;

namespace Rentavel
{
	/// <summary>
	/// A Testing interface for development purposes
	/// </summary>
	public class GBTestInAppPurchase : IGBInAppPurchase
	{
		private Dictionary<string, IGBProduct> AvailableItems = new Dictionary<string, IGBProduct> ();
		
		public GBTestInAppPurchase ()
		{
		}

		/// <summary>
		/// Initializes the in app purchases.
		/// </summary>
		/// <param name="products">Products.</param>
		/// <param name="autoRestorePurchasesCallback">Restores any previous purchases to your app. Always call Restore for non-consuamble purchases since users can
		/// come in and out of you app without calling a "restore".  For example, they could auth with PGS and then
		/// fire your application again without calling the "Restore purchase(s)" button within your app. </param>
		public void InitializeInAppPurchases(GBProductData[] products, GBInAppPurchaseRestoreCallback autoRestorePurchasesCallback = null, GBInAppPurchaseCallback callback = null)
		{
			// Duplicate product IDs throw on Dictionary.Add, and a second initialize call with the
			// same IDs throws too.
			for (int i = 0; i < products.Length; ++i)
			{
				string t_ProductID = products[i].ProductID;
				// Every test product has the same fixed price and a name and description built
				// from its ID.
				GBTestProduct t_Product = new GBTestProduct(t_ProductID, "Product " + t_ProductID, "This is product " + t_ProductID + ".", "$1.99");
				AvailableItems.Add(t_Product.ProductID(), t_Product);
			}

			if(callback != null)
			{
				callback(null);
			}
		}

		/// <summary>
		/// Determine whether or not a user is capable of making payments. (It is possible for users to turn off this capability for parental control reasons.
		/// </summary>
		/// <returns><c>true</c> if this instance can make payments; otherwise, <c>false</c>.</returns>
		public bool CanMakePayments()
		{
			return true;
		}
		
		public void GetProducts(GBProductData[] products, GBInAppPurchaseGetProductsCallback callback)
		{
			List<IGBProduct> availableProducts = new List<IGBProduct>();
			List<string> unavailableProductIDs = new List<string>();
			
			for(int i = 0; i < products.Length; ++i)
			{
				// Products not registered at initialize are reported unavailable rather than
				// throwing.
				IGBProduct t_Product = AvailableItems.Get<string,IGBProduct>(products[i].ProductID, null);
				if(t_Product != null)
				{
					availableProducts.Add(t_Product);
				}
				else
				{
					unavailableProductIDs.Add(products[i].ProductID);
				}
			}
			
			callback(availableProducts, unavailableProductIDs, null);
		}
		
		/// <summary>
		/// Any registered product buys successfully; consumable and displayActivityIndicator are
		/// ignored, and the callback runs synchronously.
		/// </summary>
		public void BuyProduct(GBProductData product, bool displayActivityIndicator, GBInAppPurchaseCallback callback)
		{
			GetProducts(new GBProductData[] {product}, delegate(List<IGBProduct> products, List<string> unavailable, GBInAppPurchaseError e) {
				if(null != e)
				{
					GBInAppPurchaseError storeError = new GBInAppPurchaseError("Error attempting to buy product=" + product.ProductID, GBInAppPurchaseError.UNKNOWN_ERROR);
					callback(storeError);
				}
				else
				{
					if(unavailable.Count > 0)
					{
						GBInAppPurchaseError productError = new GBInAppPurchaseError("Test product does not exist for productID=" + product.ProductID, GBInAppPurchaseError.PURCHASE_ERROR_PRODUCT_NOT_AVAILABLE);
						callback(productError);
					}
					else
					{
						callback(null);
					}
				}
			} );
		}

		public void RestorePurchases(GBProductData[] products, GBInAppPurchaseRestoreCallback callback)
		{
			// Nothing is remembered between test purchases, so restore always returns an empty
			// list.
			callback(new List<GBRestoredProduct>(), null);
		}
	}
}
