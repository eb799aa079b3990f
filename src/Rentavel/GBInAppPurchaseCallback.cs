#region Namespaces
using UnityEngine;
using System.Collections.Generic;
#endregion




#region GBInAppPurchaseCallback
namespace Rentavel
{
	/// <summary>
	/// GB in app purchase callback.
	/// </summary>
	public delegate void GBInAppPurchaseCallback(GBInAppPurchaseError errorOrNull);
	
	/// <summary>
	/// GB in app purchase get products callback.
	/// </summary>
	public delegate void GBInAppPurchaseGetProductsCallback(List<IGBProduct> availableProducts, List<string> unavailableProductIDs, GBInAppPurchaseError errorOrNull);
	
	/// <summary>
	/// GB in app purchase restore callback.
	/// </summary>
	public delegate void GBInAppPurchaseRestoreCallback(List<GBRestoredProduct> products, GBInAppPurchaseError errorOrNull);
}
#endregion
