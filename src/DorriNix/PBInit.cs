/*
 * Startup component whose work all happens in Start. It checks the license, points game analytics
 * at one settings asset, and sets the frame rate and audio volume from save data. It then requests
 * the first scene, configures the debug FPS counter, signs in to game services and starts in-app
 * purchases with automatic restore.
 */
using UnityEngine;
using Rentavel;
using CodeStage.AdvanecedFPSCounter;

namespace DorriNix
{
	public class PBInit : GBMonoBehaviour 
	{
		public GBGameAnalyticsSettings GA_iOS;
		public GBGameAnalyticsSettings GA_GooglePlay;
		public GBGameAnalyticsSettings GA_Amazon;
		public GBGameAnalyticsSettings GA_Test;

		public int TargetFrameRate = 60;
		public string FirstScene = "MainMenu";

		void Start ()
		{
			GBLicenseRequest.CheckLicense();

			// init game analytics to use the bundle version
			GA.SettingsGA.UseBundleVersion = true;

			// Only the GooglePlay settings asset is read; its key and secret are copied into the
			// analytics settings.
			GBGameAnalyticsSettings settings = GA_GooglePlay;
			GA.SettingsGA.GameKey = settings.GameKey;
			GA.SettingsGA.SecretKey = settings.SecretKey;

			// establish target frame rate
			Application.targetFrameRate = TargetFrameRate;

			// init saved data
			PBSaveData.Instance.SetAudioVolume();

			// move to the first scene
			Application.LoadLevel(FirstScene);

			// The counter is set up only in debug builds, showing RAM size while hiding CPU, GPU
			// and screen data.
			if(Debug.isDebugBuild)
			{
				AFPSCounter counter = AFPSCounter.Instance;
				counter.keepAlive = true;
				counter.fpsCounter.resetAverageOnNewScene = true;
				counter.deviceInfoCounter.CpuModel = false;
				counter.deviceInfoCounter.GpuModel = false;
				counter.deviceInfoCounter.RamSize = true;
				counter.deviceInfoCounter.ScreenData = false;
			}

			bool showErrorDialog = true;
			bool silent = false;
			GBGameServices.Instance.Authenticate(showErrorDialog, silent);

			// prepare to auto restore purchases
			GBInAppPurchase.Instance.InitializeInAppPurchases(PBInAppPurchases.ALL_PRODUCTS, PBInAppPurchases.AutoRestorePurchasesDelegate);
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		void Reset()
		{
			// limit only 1 per scene
			if(EnforceOnePerGameScene())
			{
				return;
			}
		}
	}
}
