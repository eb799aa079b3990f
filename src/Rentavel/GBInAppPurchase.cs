using System;


namespace Rentavel
{
	// Singleton Wrapper to wrap the correct platform for the user.
	public class GBInAppPurchase : IGBInAppPurchase
	{
		// [Singleton Members]
		private static volatile GBInAppPurchase instance;
		/// <summary>
		/// Object here is System.Object through the using System directive, not UnityEngine.Object.
		/// </summary>
		private static object syncRoot = new Object();

		private GBInAppPurchase()
		{
			// The store backend is chosen once, at construction, and every call is forwarded to
			// it.
			Peer = new GBGooglePlayInAppPurchase();
			Name = "Google Play Store";
		}

		public string Name
		{
			get;
			private set;
		}
		

		public bool IsInitialized
		{
			get;
			private set;
		}

		private IGBInAppPurchase Peer
		{
			get;
			set;
		}

		private bool InitializationInProgress
		{
			get;
			set;
		}

		// IGBInAppPurchase
		public GBProductData[] Products
		{
			get;
			private set;
		}

		
		public void InitializeInAppPurchases( GBProductData[] products, GBInAppPurchaseRestoreCallback autoRestorePurchasesCallback = null, GBInAppPurchaseCallback callback = null )
		{
			// normally we would check this.IsInitialized here... however this method allows a developer to
			// reset the contents of IAP in case they are defining a new set of IAPOptions ( not likely at all )
			Products = products;
			
			// A second request while one is running is refused through the callback only. Products
			// has already been replaced with the new array.
			if (this.InitializationInProgress)
			{
				if (null != callback)
				{
					GBInAppPurchaseError error = new GBInAppPurchaseError("GBInAppPurchase Initialization Failed=Initialization already " +
					                                                      "in progress.", GBInAppPurchaseError.INITIALIZATION_ALREADY_IN_PROGRESS, "Rentavel", GBInAppPurchaseError.UNKNOWN_ERROR);
					callback(error);
				}
				
			}
			else
			{
				this.InitializationInProgress = true;
				Peer.InitializeInAppPurchases( products, autoRestorePurchasesCallback, ( e ) =>
		                    {
					// Both fields are set before the callback runs, so the callback sees the final
					// state.
					this.InitializationInProgress = false;
					// A null error means success. A failed attempt clears IsInitialized, even if
					// an earlier call had succeeded.
					this.IsInitialized = (null == e);
					
					if (null != callback)
						callback(e);
				});
			}
			
		} // InitializeInAppPurchases
		
		
		
		public bool CanMakePayments()
		{
			return Peer.CanMakePayments();
		}


		public void GetProducts (GBProductData[] products, GBInAppPurchaseGetProductsCallback callback)
		{	
			Peer.GetProducts( products, ( serverProducts, unavailableVendorIds, e ) => 
			                 {
				// The callback is invoked without a null check, so a null callback throws when the
				// result arrives.
				callback( serverProducts, unavailableVendorIds, e );				
			});
		}



		
		public void BuyProduct(GBProductData product, bool displayActivityIndicator, GBInAppPurchaseCallback callback )
		{
			Peer.BuyProduct( product, displayActivityIndicator, ( e ) =>
			                {
				callback(e);
			});
		}

		
		public void RestorePurchases( GBProductData[] products, GBInAppPurchaseRestoreCallback callback )
		{
			Peer.RestorePurchases( products, ( restoredProducts, e ) =>
			                      {
				callback( restoredProducts, e );
			});
			
		} // RestorePurchases


		public static GBInAppPurchase Instance
		{
			get
			{
				// Double-checked locking. volatile ensures other threads see a fully constructed
				// instance.
				if (null == instance)
				{
					lock (syncRoot)
					{
						//Recheck the instance state here in case a race condition pushed a thread in
						if (null == instance)
							instance = new GBInAppPurchase();
					}
				}
				return instance;
			} 
			
		}
		
	}
}
