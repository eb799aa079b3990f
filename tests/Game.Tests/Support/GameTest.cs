using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Each test starts the game afresh: no objects, a saved-data folder of its own, and the
	/// game's and the plug-ins' static state cleared, as a new run of the app would have it.
	/// </summary>
	public abstract class GameTest : IDisposable
	{
		public const float Step = 1f / 30f;
		protected readonly string DataFolder;

		protected GameTest()
		{
			DataFolder = Path.Combine(Path.GetTempPath(), "dorrinix-tests", Guid.NewGuid().ToString("N"));
			Host.Echo = System.Environment.GetEnvironmentVariable("ECHO") == "1";
			Host.Reset(DataFolder);
			ClearStatics();
			Host.Seed(7);
			Host.SetScreen(640, 960);
		}

		/// <summary>A new run of the app on the same saved data.</summary>
		protected void Restart()
		{
			Host.Reset(DataFolder);
			ClearStatics();
		}

		/// <summary>The start-up scene, as the device opens the app: PBInit, which then loads MainMenu.</summary>
		protected static void Launch()
		{
			Host.Build(() =>
			{
				DorriNix.PBInit init = new GameObject("PBInit").AddComponent<DorriNix.PBInit>();
				init.GA_GooglePlay = ScriptableObject.CreateInstance<Rentavel.GBGameAnalyticsSettings>();
			});
		}

		public void Dispose()
		{
			Host.Reset(DataFolder);
			ClearStatics();
			if (Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
		}

		/// <summary>The game's lazy singletons and the plug-in stand-ins' replies and stores.</summary>
		private static void ClearStatics()
		{
			foreach (Type t in typeof(DorriNix.PBInit).Assembly.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsValueType && f.Name.IndexOf("instance", StringComparison.OrdinalIgnoreCase) >= 0) f.SetValue(null, null);
				}
			}
			AN_LicenseManager.OnLicenseRequestResult = delegate { };
			AndroidInAppPurchaseManager.ActionBillingSetupFinished = delegate { };
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished = delegate { };
			AndroidInAppPurchaseManager.ActionProductPurchased = delegate { };
			AndroidInAppPurchaseManager.ActionProductConsumed = delegate { };
			AndroidInAppPurchaseManager.Owned.Clear();
			AndroidInAppPurchaseManager.ApprovePurchases = false;
			GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
			GooglePlayConnection.SignedInPlayer = null;
			GooglePlayConnection.ActionConnectionResultReceived = delegate { };
			GooglePlayConnection.ActionPlayerConnected = delegate { };
			GooglePlayConnection.ActionPlayerDisconnected = delegate { };
			GooglePlayManager.ActionSoreSubmited = delegate { };
			GooglePlayManager.ActionScoreRequestReceived = delegate { };
			GooglePlayManager.ActionFriendsListLoaded = delegate { };
			GooglePlayManager.ActionAchievementUpdated = delegate { };
			GooglePlayManager.Boards.Clear();
			AndroidMessage.Open.Clear();
			GA.Events.Clear();
		}

		/// <summary>Runs frames for the given seconds of real time.</summary>
		protected static void Run(float seconds, float step = Step)
		{
			for (float t = 0f; t < seconds; t += step) Host.Frame(step);
		}

		/// <summary>Runs frames until the condition holds; fails after maxSeconds.</summary>
		protected static void RunUntil(Func<bool> condition, float maxSeconds, string what)
		{
			for (float t = 0f; !condition(); t += Step)
			{
				Assert.True(t < maxSeconds, "Timed out waiting for " + what);
				Host.Frame(Step);
			}
		}

		protected static void NoErrors()
		{
			Assert.True(Host.Errors.Count == 0, Host.Errors.Count == 0 ? "" : Host.Errors[0].ToString());
		}
	}
}
