/*
 * Builds a bare start-up scene holding only PBInit, with analytics settings for both platforms,
 * and runs it for two seconds. It then checks what start-up leaves behind: the MainMenu level, 60
 * fps, the Google Play analytics keys, preferences written to disk, unauthenticated services, an
 * initialised store and default goods. A "Not Licensed" alert pauses time and asks to quit when it
 * is pressed.
 */
using System.IO;
using DorriNix;
using Rentavel;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartUpTests : GameTest
	{
		private static void BuildStartUpScene()
		{
			Host.Build(() =>
			{
				PBInit init = new GameObject("PBInit").AddComponent<PBInit>();
				init.GA_GooglePlay = ScriptableObject.CreateInstance<GBGameAnalyticsSettings>();
				init.GA_GooglePlay.GameKey = "google game";
				init.GA_GooglePlay.SecretKey = "google secret";
				// The iOS settings get a game key distinct from the Google one, so the
				// GA.SettingsGA asserts show which set was chosen.
				init.GA_iOS = ScriptableObject.CreateInstance<GBGameAnalyticsSettings>();
				init.GA_iOS.GameKey = "ios game";
			});
		}

		[Fact]
		public void StartUpChecksTheLicenceSavesLoadsTheMenuAndRestoresNothing()
		{
			BuildStartUpScene();
			Run(2f);

			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Equal(60, Application.targetFrameRate);
			Assert.Equal("google game", GA.SettingsGA.GameKey);
			Assert.Equal("google secret", GA.SettingsGA.SecretKey);
			Assert.Contains("PB-Globals-PillCount", File.ReadAllText(Path.Combine(DataFolder, "playerprefs.json")));
			Assert.Equal(1f, GBAudioManager.Instance.MusicVolume);
			Assert.False(GBGameServices.Instance.IsAuthenticated);
			Assert.True(GBInAppPurchase.Instance.IsInitialized);
			Assert.False(PBSaveData.Instance.Globals.DidPurchaseUnlockAllGames());
			Assert.Equal(PBSaveData.FREE_PILL_COUNT, PBSaveData.Instance.Globals.GetMiraclePillCount());

			AndroidMessage alert = Assert.Single(AndroidMessage.Open);
			Assert.Equal("Not Licensed", alert.title);
			Assert.Equal(0f, Time.timeScale);
			alert.Press();
			Assert.True(Host.QuitRequested);
			Assert.False(GBApiSaveData.Instance.IsLicenseVerified.Value);
			NoErrors();
		}
	}
}
