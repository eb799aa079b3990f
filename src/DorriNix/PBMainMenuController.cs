/*
 * Main menu. The controller builds the menu states, registers them with a state machine bound to
 * itself and starts it. Serializable page classes hold the scene objects those states work on.
 * Each page shows itself by activating its root tree, running layouts and broadcasting DoActivate,
 * and hides by deactivating the tree. ReviewURL and MoreGamesURL pick the store-specific link
 * constants.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Rentavel;
using TMPro;

namespace DorriNix
{
	public class PBMainMenuController : GBSingletonMonoBehaviour<PBMainMenuController> 
	{
		public const string TweasureURL = "http://www.bonus.example";
		public const string MovieURL = "http://redirects.example/movie.html";

		public const string TwitterURL = "https://twitter.com/ExampleStudio";
		public const string FacebookURl = "https://www.facebook.com/examplestudio";

		private const string ReviewURL_IOS = "https://itunes.apple.com/us/app/apple-store/id000000000?mt=8";
		private const string ReviewURL_AMAZON = "http://redirects.example/rate_link.html";
		private const string ReviewURL_GOOGLE = "market://details?id=com.example.app";

		public const string MoreGamesURL_IOS = "itms-apps://itunes.com/ExampleStudio";
		public const string MoreGamesURL_AMAZON = "http://redirects.example/moregames_amazon.html";
		public const string MoreGamesURL_GOOGLE = "http://redirects.example/moregames_googleplay.html";
		public const string MoreGamesURL_GENERIC = "http://www.studio.example";

		/// <summary>
		/// Both selectors return the Google Play variants; the other store constants are not read
		/// here.
		/// </summary>
		public static string ReviewURL()
		{
			return ReviewURL_GOOGLE;
		}
		
		public static string MoreGamesURL()
		{
			return MoreGamesURL_GOOGLE;
		}

		public PBMainBackground Background;
		public PBMainPage Main;
		public PBOptionsPage Options;
		public PBStorePage Store;
		public PBGameSelectPage Games;
		public PBAwardsPage Awards;

		/// <summary>
		/// Filled in Awake and handed to the machine in Start, so every state exists before the
		/// machine is built.
		/// </summary>
		private List<PBStateMainMenu_Base> States;
		private GBStateMachine Machine;

		public PBMainMenuController() {}
		
		void Awake()
		{
			States = new List<PBStateMainMenu_Base>();

			States.Add(new PBStateMainMenu_Reset());
			States.Add(new PBStateMainMenu_FadeIn());
			States.Add(new PBStateMainMenu_FadeOut());
			States.Add(new PBStateMainMenu_MainPage());
			States.Add(new PBStateMainMenu_OptionsPage());
			States.Add(new PBStateMainMenu_AboutDialog());
			States.Add(new PBStateMainMenu_StorePage());
			States.Add(new PBStateMainMenu_GameSelectPage());
			States.Add(new PBStateMainMenu_AwardsPage());
		}
		
		void Start()
		{
			Machine = new GBStateMachine(this);

			// States are added in list order, from the reset state through to the awards page.
			for(int i = 0; i < States.Count; ++i)
			{
				Machine.AddState(States[i]);
			}

			Machine.Start("Menu Reset");
		}
	}
	
	/// <summary>
	/// Base for a menu page: one root object plus Activate and Deactivate, serialized so the root
	/// is set in the inspector.
	/// </summary>
	[System.Serializable]
	public class PBMainPageBase
	{
		public GameObject Root;
		
		public PBMainPageBase() {}

		public virtual void Activate()
		{
			GBGameObjectExtension.SetActive(Root, true, GBActiveScopeFlags.Nested, false);
			// Layouts run after the tree is active and before DoActivate goes out, so receivers
			// such as game display slots see laid-out objects.
			GBLayoutUtils.RunLayouts(Root);
			// DontRequireReceiver lets a page with no DoActivate handler broadcast without an
			// error.
			Root.BroadcastMessage("DoActivate", SendMessageOptions.DontRequireReceiver);
		}
		
		public void Deactivate()
		{
			GBGameObjectExtension.SetActive(Root, false, GBActiveScopeFlags.Nested, false);
		}
	}
	
	/// <summary>
	/// Holds the menu background objects; it adds only fields to the page base.
	/// </summary>
	[System.Serializable]
	public class PBMainBackground : PBMainPageBase
	{
		public AudioSource MenuMusic;
		public GameObject FadeOut;
		public GameObject UpperCloudA;
		public GameObject UpperCloudB;
		public GameObject CloudLowerLeftA;
		public GameObject CloudLowerLeftB;
		public GameObject CloudLowerRightA;
		public GameObject CloudLowerRightB;
		public GameObject Pillars;
		public GameObject Leaves;

		public PBMainBackground() {}
	}

	/// <summary>
	/// Main page fields, including the new-game and new-award notification groups and the rate
	/// dialog it hides on every Activate.
	/// </summary>
	[System.Serializable]
	public class PBMainPage : PBMainPageBase
	{
		public GameObject Logo;
		public GameObject NewGameNotificationGroup;
		public TextMeshPro NewGameOrdinal;
		public GameObject NewAwardNotificationGroup;
		public TextMeshPro NewAwardOrdinal;
		public PBButton PlayBtn;
		public PBButton AwardsBtn;
		public PBButton SettingsBtn;
		public PBButton ShopBtn;
		public PBButton MovieBtn;
		public GameObject BottomBtnsGroup;
		public PBRateDialog RateDialog;

		public PBMainPage() {}

		public override void Activate()
		{
			base.Activate();
			// Hidden after the base call so each activation starts with the rate dialog off.
			RateDialog.gameObject.SetActive(false);
		}
	}

	[System.Serializable]
	public class PBOptionsPage : PBMainPageBase
	{
		public GameObject Title;
		public PBButton BackBtn;
		public PBButton MusicBtn;
		public PBButton SoundsBtn;
		public PBButton MiraclePillsBtn;
		public PBButton HelpBtn;
		public PBButton TweasureBtn;
		public PBButton MoreGamesBtn;
		public PBButton AboutBtn;
		public PBButton RestoreBtn;
		public GameObject MiddleBtnsGroup;
		public GameObject BottomBtnsGroup;
		public GameObject AboutDialog;
		public PBButton AboutDialogCloseBtn;

		public GBAudioClip TurnHelpOffDialog;

		public PBOptionsPage() {}
	}

	[System.Serializable]
	public class PBStorePage : PBMainPageBase
	{
		public GameObject Title;
		public GBButton Max;
		public PBButton BackBtn;
		public PBButton MiraclePillBtn;
		public GameObject MiraclePillLines;
		public PBButton UnlockGamesBtn;
		public PBButton UnlockAwardsBtn;
		public GameObject StoreButtonsGroup;

		public PBStorePage() {}
	}
}
