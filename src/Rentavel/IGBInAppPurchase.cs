using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// A generic interface to support the purchase of in-app content.
	/// </summary>
	/// <remarks>
	/// Game projects are encouraged to use this interface if they wish to make calls to
	/// the platform's IAP system.
	/// 
	/// Note: <see cref="IGBInAppPurchase.InitializeInAppPurchases( GBProductData[] )" />
	///    Should be called before any other methods are called.
	/// </remarks>
	public interface IGBInAppPurchase
	{
		/// <summary>
		/// Ready the platform's IAP system, and pre-load the products for which you would like
		///		to prompt to purchase.
		/// </summary>
		void InitializeInAppPurchases( GBProductData[] products, GBInAppPurchaseRestoreCallback autoRestorePurchasesCallback = null, GBInAppPurchaseCallback callback = null );

		/// <summary>
		/// Determins if the user is supposed to be able to make any in-app content purchases at all.
		/// </summary>
		bool CanMakePayments();

		/// <summary>
		/// Retrieve any price, name, or description information available for the specified list of in-app products.
		/// </summary>
		void GetProducts( GBProductData[] productIds, GBInAppPurchaseGetProductsCallback callback );

		/// <summary>
		/// Prompt the user to purchase an in-app purchase.
		/// </summary>
		void BuyProduct( GBProductData product, bool displayActivityIndicator, GBInAppPurchaseCallback callback );

		/// <summary>
		/// Prompt the user to restore their previous InAppPurchases.
		/// </summary>
		void RestorePurchases( GBProductData[] products, GBInAppPurchaseRestoreCallback callback );
	}
}
