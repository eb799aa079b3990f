/*
 * Asks the Android license manager to verify the app and acts on its single answer. A licensed
 * result is saved. An unlicensed one ends the app after an alert. A retry blocks the player with a
 * prompt only if no check has ever succeeded.
 */
using System;

namespace Rentavel
{
	public class GBLicenseRequest
	{
		public GBLicenseRequest()
		{
		}

		public static void CheckLicense()
		{	
			Action<AN_LicenseRequestResult> callback = null;
			callback = new Action<AN_LicenseRequestResult> (result => {
				// Unsubscribes before handling, so each CheckLicense call is answered once and a
				// Try Again call does not stack handlers.
				AN_LicenseManager.OnLicenseRequestResult -= callback;

				switch(result)
				{
				case AN_LicenseRequestResult.RESULT_LICENSED:
					GBApiSaveData.Instance.IsLicenseVerified.Value =  true;
					GBApiSaveData.Instance.Save();
					break;
				case AN_LicenseRequestResult.RESULT_NOT_LICENSED:
					GBNativeAlertDialog.ShowAlert("Not Licensed", "This application is not licensed by Google Play.  Please support indie game development by purchasing this game from the Google Play store.", "Exit",  delegate() {
						UnityEngine.Application.Quit();
					});
					break;
				case AN_LicenseRequestResult.RESULT_RETRY:

					if(!GBApiSaveData.Instance.IsLicenseVerified.Value)
					{
						GBNativeAlertDialog.ShowAlert("License Check Required", "This application requires license verification from Google Play.  Please make sure you are connected to the internet and try again.", "Try Again",  delegate() {
							CheckLicense();
						});
					}
					//else NOOP, let them keep trucking
					break;
				}
			} );
			AN_LicenseManager.OnLicenseRequestResult += callback;
			AN_LicenseManager.instance.StartLicenseRequest(AndroidNativeSettings.Instance.base64EncodedPublicKey);
		}
	}
}
