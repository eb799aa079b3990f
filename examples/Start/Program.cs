// The start: plays the engine's part for the start-up scene. It creates the object that holds
// PBInit with its analytics settings, runs frames through the engine stand-in until the start-up
// settles, prints what the game logged and where it ended, then presses the licence alert's button
// as the player would. Saved data lives in the folder given as the first argument (by default
// "save" beside the program), so a second run starts from what the first one wrote.
using System;
using System.IO;
using DorriNix;
using Rentavel;
using UnityEngine;

public static class Program
{
	private const float FrameTime = 1f / 60f;

	public static int Main(string[] args)
	{
		string saveFolder = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "save"));
		bool firstRun = !File.Exists(Path.Combine(saveFolder, "playerprefs.json"));
		Host.Reset(saveFolder);
		Console.WriteLine("== Start-up scene (" + (firstRun ? "first run" : "saved data found") + " in " + saveFolder + ")");

		Host.Build(() =>
		{
			PBInit init = new GameObject("PBInit").AddComponent<PBInit>();
			init.GA_iOS = ScriptableObject.CreateInstance<GBGameAnalyticsSettings>();
			init.GA_GooglePlay = ScriptableObject.CreateInstance<GBGameAnalyticsSettings>();
			init.GA_Amazon = ScriptableObject.CreateInstance<GBGameAnalyticsSettings>();
			init.GA_Test = ScriptableObject.CreateInstance<GBGameAnalyticsSettings>();
		});

		for (int frame = 0; frame < 120; frame++)
		{
			Host.Frame(FrameTime);
		}

		PBSaveData.PBGlobals globals = PBSaveData.Instance.Globals;
		Console.WriteLine("== Where the start-up ended");
		Console.WriteLine("Loaded level:        " + Application.loadedLevelName);
		Console.WriteLine("Target frame rate:   " + Application.targetFrameRate);
		Console.WriteLine("Analytics:           keys from the Google Play settings (game key \"" + GA.SettingsGA.GameKey + "\"), bundle version " + GA.SettingsGA.UseBundleVersion);
		Console.WriteLine("Save data:           music " + globals.PlayMusic.Value + ", sounds " + globals.PlaySFX.Value + ", pills " + globals.GetMiraclePillCount() + ", Eels played " + PBSaveData.Instance.EelsGame.PlayCount.Value);
		Console.WriteLine("Audio volumes:       music " + GBAudioManager.Instance.MusicVolume + ", sfx " + GBAudioManager.Instance.SfxVolume);
		Console.WriteLine("Signed in:           " + GBGameServices.Instance.IsAuthenticated);
		Console.WriteLine("Purchases set up:    " + GBInAppPurchase.Instance.IsInitialized + "; unlock games " + globals.DidPurchaseUnlockAllGames() + ", unlock awards " + globals.DidPurchaseUnlockAllAwards());
		Console.WriteLine("Licence verified:    " + GBApiSaveData.Instance.IsLicenseVerified.Value);
		Console.WriteLine("Errors:              " + Host.Errors.Count);

		if (AndroidMessage.Open.Count > 0)
		{
			AndroidMessage alert = AndroidMessage.Open[0];
			Console.WriteLine("== The player presses \"" + alert.button + "\" on \"" + alert.title + "\"");
			alert.Press();
		}
		Console.WriteLine("Quit: " + Host.QuitRequested);
		return Host.Errors.Count == 0 ? 0 : 1;
	}
}
