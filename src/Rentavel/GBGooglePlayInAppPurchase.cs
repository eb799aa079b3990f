using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rentavel
{
	public class GBGooglePlayInAppPurchase : IGBInAppPurchase
	{
		private const string GOOGLE_ERROR_DOMAIN = "Google";
		private const int GOOGLE_DEFAULT_ERROR_CODE = -1;

		/// <summary>
		/// Set if verbose logging is being used or not
		/// </summary>
		private bool verbose = true;

		private GBProductData[] Products { get; set; }


		public GBGooglePlayInAppPurchase ()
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
			if(verbose)
			{
				Debug.Log("GBInAppPurchases (Google) - InitializeInAppPurchases.");
			}
			// Products must be non-null; every ID is registered with the manager before loadStore,
			// so it is known when setup finishes.
			Products = products;

			for(int i = 0; i < Products.Length; ++i)
			{
				AndroidInAppPurchaseManager.instance.addProduct(Products[i].ProductID);
			}
			
			// Declared before assignment so the lambda can unsubscribe itself; the handler runs
			// once per InitializeInAppPurchases call.
			Action<BillingResult> InitFinishedCallback = null;
			InitFinishedCallback = delegate(BillingResult result) {
			
				AndroidInAppPurchaseManager.ActionBillingSetupFinished -= InitFinishedCallback;
				
				if (result.isSuccess) {
					if(autoRestorePurchasesCallback != null)
					{
						if(verbose)
						{
							Debug.Log("GBInAppPurchase - InitializeInAppPurchases automatically restoring products.");
						}
						// Restore runs before the init callback fires, but it completes
						// asynchronously, so the caller may see init success before the restore
						// results.
						RestorePurchases(products, autoRestorePurchasesCallback);
					}
					else
					{
						if(verbose)
						{
							GB.LogWarning("GBInAppPurchase (Google) - InitializeInAppPurchases not auto-restoring products");
						}
					}

					if(verbose)
						Debug.Log("GBInAppPurchase - InitializeInAppPurchases SUCCESS");

					if(callback != null)
					{
						callback(null);
					}
				} else {
					// Result.response is kept as NativeCode so the raw billing response stays
					// available to callers.
					GBInAppPurchaseError ex = new GBInAppPurchaseError("GBInAppPurchase - Initialize failed: " + result.message, GBInAppPurchaseError.NATIVE_INITIALIZATION_ERROR, GOOGLE_ERROR_DOMAIN, result.response);
					if(verbose)
					{
						GB.LogError("GBIAP Initialize failed with exception: " + ex.ToString());
					}
					if(callback != null)
					{
						callback(ex);
					}
				}
			};
			if(verbose)
			{
				Debug.Log("GBInAppPurchase - InitializeInAppPurchases adding BillingSetupFinished callback");
			}
			// Subscribe before loadStore so a setup result raised during the call is not missed.
			AndroidInAppPurchaseManager.ActionBillingSetupFinished += InitFinishedCallback;

			// then initialize
			AndroidInAppPurchaseManager.instance.loadStore ();
		}
		
		/// <summary>
		/// Determine whether or not a user is capable of making payments. (It is possible for users to turn off this capability for parental control reasons.
		/// </summary>
		/// <returns><c>true</c> if this instance can make payments; otherwise, <c>false</c>.</returns>
		public bool CanMakePayments()
		{
			// Always true here; no parental or device check is made on this path.
			return true;
		}

		private bool p_ContainsSku(List<IGBProduct> list, string sku)
		{
			for(int i = 0; i < list.Count; ++i)
			{
				if(list[i].ProductID() == sku)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the products whos IDs were passed in the products array.
		/// </summary>
		/// <param name="products">Products.</param>
		/// <param name="callback">Callback.</param>
		public void GetProducts (GBProductData[] products, GBInAppPurchaseGetProductsCallback callback)
		{
			if(verbose)
			{
				Debug.Log("GBInAppPurchases (Google) - GetProducts.");
			}

			if(verbose)
			{
				for(int i =0; i < products.Length; ++i)
				{
					Debug.Log("GBInAppPurchases (Google) - Requested product id=" + products[i].ProductID);
				}
			}
			
			
			// The handler removes itself on first result, so overlapping GetProducts calls share
			// whichever result arrives first.
			Action<BillingResult> OnRetrieveProductsFinished = null;
			OnRetrieveProductsFinished = delegate(BillingResult result) {
				AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinished;
				if (result.isSuccess) {
					
					if(verbose)
					{
						Debug.Log("GBInAppPurchases (Google) - Retrieve products request SUCCESS.");
					}

					AndroidInventory inventory = AndroidInAppPurchaseManager.instance.inventory;
					
					List<IGBProduct> available = new List<IGBProduct>();
					List<string> unavailable = new List<string>();
					
					// Available lists everything in the inventory, including products that were
					// not requested.
					for(int i=0; i < inventory.products.Count; i++) {
						available.Add(new GBGooglePlayProduct(inventory.products[i]));
					}
					
					// A requested ID missing from the inventory goes to unavailable; duplicates in
					// products are listed once per entry.
					for(int i = 0; i < products.Length; ++i)
					{
						if(false == p_ContainsSku(available, products[i].ProductID))
						{
							unavailable.Add(products[i].ProductID);
						}
					}

					for(int i = 0; i < available.Count; ++i)
					{
						Debug.Log("GBInAppPurchases (Google) - SUCCESS [" + (i + 1) + "] Response: " + available[i]);
					}
					for(int i = 0; i < unavailable.Count; ++i)
					{
						Debug.Log("GBInAppPurchases (Google) - SUCCESS [" + (available.Count + i + 1) + "] Response: requested id not mentioned in response, creating null product: " + unavailable[i] );
					}

					callback(available, unavailable, null);
				} else {
					GBInAppPurchaseError ex = new GBInAppPurchaseError("GBInAppPurchase - GetProducts failed: " + result.message,GOOGLE_DEFAULT_ERROR_CODE,GOOGLE_ERROR_DOMAIN, result.response);
					if(verbose)
					{
						GB.LogError("GetProducts failed. ex=" + ex);
					}
					// On failure both lists are empty rather than null, so callers can iterate
					// them without checks.
					callback(new List<IGBProduct>(), new List<string>(), ex);
				}
			};


			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinished;
			AndroidInAppPurchaseManager.instance.retrieveProducDetails();
		}
		
		public void BuyProduct(GBProductData product, bool displayActivityIndicator, GBInAppPurchaseCallback callback)
		{
			if(verbose)
			{
				Debug.Log("GBInAppPurchases (Google) - BuyProduct.");
			}
			
			Action<BillingResult> OnProductPurchased = null;
			
			// The purchase handler unsubscribes on first result and assumes it belongs to this
			// product; a concurrent purchase could receive the other's result.
			OnProductPurchased = delegate(BillingResult result) {
				AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;
				
				if (result.isSuccess) {
					if(product.IsConsumable)
					{
						// If it's a consumable we need to consume it before they can buy another
						if(verbose) 
						{
							Debug.Log ("GBIAP AQuiring product === " + result.purchase.SKU);
						}
						
						Action<BillingResult> OnConsumePurchase = null;
						// Consume events for other SKUs are ignored and the handler stays
						// subscribed until its own SKU arrives.
						OnConsumePurchase = delegate(BillingResult result2) {
							
							if(result2.purchase.SKU != product.ProductID)
							{
								if(verbose) Debug.Log("Received consume callback for sku (" + result2.purchase.SKU + ") but we're waiting on a consume for (" + product.ProductID + ") returning.");
								return;
							}
							
							AndroidInAppPurchaseManager.ActionProductConsumed -= OnConsumePurchase;
							
							if (result2.isSuccess) {
								callback(null);
							} else {
								GBInAppPurchaseError ex = new GBInAppPurchaseError("Consume Purchase Failed for Product=" + product.ProductID + "; " + result2.message, GBInAppPurchaseError.PURCHASE_ERROR_UNKNOWN, GOOGLE_ERROR_DOMAIN, result2.response);
								
								if(verbose) Debug.LogError("Failed to buy product. ex=" + ex);
								callback(ex);
							}
						};
						AndroidInAppPurchaseManager.ActionProductConsumed += OnConsumePurchase;
						
						// A consumable reports success only after consume succeeds, so it can be
						// bought again.
						AndroidInAppPurchaseManager.instance.consume(product.ProductID);
						
					}
					else
					{
						if(verbose)
						{
							Debug.Log ("GBIAP Aquired a product string. sku=" + result.purchase.SKU);
						}
						
						callback(null);
					}
				} else {

					int errorCode = GBInAppPurchaseError.PURCHASE_ERROR_UNKNOWN;

					// Maps raw billing responses to plugin codes; unlisted responses become
					// UNKNOWN_ERROR (-1), not PURCHASE_ERROR_UNKNOWN (2).
					switch(result.response)
					{
					case -1005:
						errorCode = GBInAppPurchaseError.PURCHASE_ERROR_USER_CANCELLED;
						break;
					case 3:
						errorCode = GBInAppPurchaseError.PURCHASE_ERROR_INVALID_CLIENT;
						break;
					case 4:
						errorCode = GBInAppPurchaseError.PURCHASE_ERROR_PRODUCT_NOT_AVAILABLE;
						break;
					case 5:
						errorCode = GBInAppPurchaseError.PURCHASE_ERROR_UNKNOWN;
						break;
					case 6:
						errorCode = GBInAppPurchaseError.PURCHASE_ERROR_UNKNOWN;
						break;
					case 7:
						errorCode = GBInAppPurchaseError.PURCHASE_ERROR_ALREADY_ENTITLED;
						break;
					default:
						errorCode = GBInAppPurchaseError.UNKNOWN_ERROR;
						break;
					}
					GBInAppPurchaseError ex = new GBInAppPurchaseError("Purchase Failed for Product=" + product.ProductID + "; " + result.message, errorCode, GOOGLE_ERROR_DOMAIN, result.response );
					
					if(verbose) Debug.LogError("Failed to buy product. ex=" + ex);
					callback(ex);
					
				}
			};
			
			AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;

			AndroidInAppPurchaseManager.instance.purchase(product.ProductID);
		}
		
		public void RestorePurchases (GBProductData[] products, GBInAppPurchaseRestoreCallback callback)
		{
			if(verbose)
			{
				Debug.Log("GBInAppPurchases (Google) - RestorePurchases. Attempting to recieve available item info.");
			}

			// Since we don't get a receipt for transactions, we have to send in a list of products we're potentially restoring.  Rather than do this
			// for them, we just go and get the package again from the store and that's what we'll query.
			GetProducts(products, delegate(List<IGBProduct> available, List<string> unavailable, GBInAppPurchaseError error){
				if(error == null)
				{
					if(verbose)
					{
						Debug.Log("GBInAppPurchases (Google) - RestorePurchases. Success getting iab info.  Enumerating product list for purchases.");
					}
					
					List<GBRestoredProduct> restored = new List<GBRestoredProduct>();
					
					for(int i = 0; i < available.Count; ++i)
					{
						string sku =  available[i].ProductID();
						// Ownership comes from the inventory loaded by GetProducts, not from a
						// receipt.
						if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(sku))
						{
							if(verbose)
							{
								Debug.Log("GBInAppPurchases (Google) - RestorePurchases. Product id=" + sku + " has been restored.");
							}
							
							GBProductData product = GBProductData.GetProductById(products, sku);
							
							if(product != null)
							{
								// Quantity is always 1, as the inventory reports only owned or not
								// owned per SKU.
								restored.Add(new GBRestoredProduct(sku, 1)); // since it's only been returned once, we know it's a singleton
							
								// If it's consumable, then we need to take the inventory.  For this to take place
								// reward SHOULD be an array. 
								if(product.IsConsumable)
								{
									if(verbose)
									{
										Debug.Log("GBInAppPurchases (Google) - RestorePurchases. Product id=" + sku + " IS consumable; acquiring the product.");
									}
									
									// we need to de-list it here because if we don't then there will be a blocking
									// error on the next aquire of the same product
									AndroidInAppPurchaseManager.instance.consume(available[i].ProductID());
								}
							}
							else
							{
								if(verbose)
								{
									GB.LogWarning("GBInAppPurchase (Google) - RestorePurchases unknown item returned, is the client out of date?  sku=" + sku);
								}
							}
						}
						else
						{
							if(verbose)
							{
								Debug.Log("GBInAppPurchases (Google) - RestorePurchases. Product id=" + sku + " has NOT been restored.");
							}
						}
					}
					callback(restored, null);
				}
				else
				{
					// The underlying error's native code is not carried over; only its text
					// appears in the message.
					GBInAppPurchaseError ex = new GBInAppPurchaseError("GBInAppPurchase (Google) - RestorePurchases (FAILED=" + error.ToString() + ")", GBInAppPurchaseError.RESTORE_ERROR, GOOGLE_ERROR_DOMAIN, GOOGLE_DEFAULT_ERROR_CODE);
					if(verbose)
					{
						Debug.LogError("GBInAppPurchases (Google) - RestorePurchases. FAILURE, Exception: " + ex.ToString());
					}
					callback(new List<GBRestoredProduct>(), ex);
				}
			});
		}
	}
}
