/*
 * Maps store product IDs to the game's three purchasable items and applies a purchase by calling
 * the matching unlock or grant on the global save data. Restored purchases arrive through
 * AutoRestorePurchasesDelegate, which passes them to RestorePurchases, which calls ApplyPurchase
 * once per product with its quantity. ApplyPurchase by ID resolves the product with GetProductById
 * and then uses the object overload, which compares by reference against the static fields.
 * TryShowPurchaseErrorDialog chooses a native alert from the error code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Rentavel;

namespace DorriNix
{
    public static class PBInAppPurchases
    {
        /// <summary>
        /// The boolean argument is true only for the pill product, which ApplyPurchase grants once
        /// per unit of quantity; the two unlocks are false.
        /// </summary>
        public static GBProductData MIRACLE_PILLS_SMALL = new GBProductData("com.rentavel.thedorrinix.miraclepillsmall", true);
		public static GBProductData UNLOCK_AWARDS = new GBProductData("com.rentavel.thedorrinix.unlockawards", false);
        public static GBProductData UNLOCK_ALL_GAMES = new GBProductData("com.rentavel.thedorrinix.unlockallgames", false);
		
        /// <summary>
        /// GetProductById searches only this array, so a product missing from it cannot be found or
        /// applied by ID.
        /// </summary>
        public static GBProductData[] ALL_PRODUCTS = {MIRACLE_PILLS_SMALL, UNLOCK_AWARDS, UNLOCK_ALL_GAMES};

        /// <summary>
        /// Linear search by exact string match; returns null for an unknown or null ID.
        /// </summary>
        public static GBProductData GetProductById(string id)
        {
            for (int i = 0; i < ALL_PRODUCTS.Length; i++)
            {
                if (ALL_PRODUCTS[i].ProductID == id)
                {
                    return ALL_PRODUCTS[i];
                }
            }
            return null;
        }

        /// <summary>
        /// An error is only logged as a warning. An empty successful restore does nothing.
        /// </summary>
        public static void AutoRestorePurchasesDelegate(List<GBRestoredProduct> products, GBInAppPurchaseError errorOrNull)
        {
			if (errorOrNull != null)
    		{
        		GB.LogWarning("Auto Restore IAP purchases (FAILED): " + errorOrNull.ToString(), GB.LogType.ALL);
   			}
            else if (products.Count > 0)
            {
                PBInAppPurchases.RestorePurchases(products);
            }
            else
            {
            }
        }

        public static void RestorePurchases(List<GBRestoredProduct> products)
        {
            for (int i = 0; i < products.Count; i++)
            {
				GBRestoredProduct p = products[i];
                // A false result means the ID is unknown or the quantity is below one; it is
                // logged and the loop moves on to the remaining products.
                if (!PBInAppPurchases.ApplyPurchase(p.ProductID(), p.Quantity()))
                {
                    GB.LogException(new Exception("Purchase failed for productID=" + p.ProductID()), GB.LogType.ALL);
                }
            }
        }
        
        /// <summary>
        /// Returns false for an unknown ID without touching save data.
        /// </summary>
        public static bool ApplyPurchase(string productId, int quantity = 1)
        {
            GBProductData product = PBInAppPurchases.GetProductById(productId);
            if (product == null)
            {
                return false;
            }
            return PBInAppPurchases.ApplyPurchase(product, quantity);
        }

        /// <summary>
        /// Matching is by object reference to the static fields, so only these instances are
        /// recognized. The save call runs once per unit, so quantity 3 of the pills calls
        /// PurchasedMiraclePills three times. A quantity of zero or less never enters the loop and
        /// returns false.
        /// </summary>
        public static bool ApplyPurchase(GBProductData product, int quantity = 1)
        {
            bool purchaseSuccess = false;
            for (int i = 0; i < quantity; i++)
            {
                if (MIRACLE_PILLS_SMALL == product)
                {
                    PBSaveData.Instance.Globals.PurchasedMiraclePills();
                    purchaseSuccess = true;
                }
                else if (UNLOCK_AWARDS == product)
                {
                    PBSaveData.Instance.Globals.PurchaseUnlockAllAwards();
                    purchaseSuccess = true;
                }
				else if (UNLOCK_ALL_GAMES == product)
				{
					PBSaveData.Instance.Globals.PurchaseUnlockAllGames();
					purchaseSuccess = true;
				}
            }
            return purchaseSuccess;
        }

        // Try to show a native alert message for the given "GBInAppPurchaseError e".
        public static void TryShowPurchaseErrorDialog(GBInAppPurchaseError e)
        {
            if (e == null) return;

            if (e.Code == GBInAppPurchaseError.ERROR_CODE.DEFERRED_PURCHASE)
            {
                // Purchase deferred
                // display no error message if the purchase was deferred.
                return;
            }
            else if(e.Code == GBInAppPurchaseError.ERROR_CODE.ALREADY_PURCHASED_BUT_NOT_OWNED)
            {
                // already purchased but not owned
                GBNativeAlertDialog.ShowAlert("Already Purchased", "You already own this item.  Your account was not charged again.", "OK", null);
            }
            else
            {
                // If some other kind of error, then show a message dialog saying retry later.
                GB.LogException(e, GB.LogType.ALL);
                // Any error code other than the two above is logged and then shown to the player.
                GBNativeAlertDialog.ShowAlert("Purchase Failed", "The purchase could not be completed.  Your account was not charged. Please try again later.", "OK", null);
            }
        }
    }
}
