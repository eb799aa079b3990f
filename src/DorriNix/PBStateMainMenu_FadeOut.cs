/*
 * Buttonless transition that plays the fade object's OUT animation as its entry animation, then
 * chooses a destination from the previous state. From the main page it goes to the store. From
 * game select it goes to the store when unlock was pressed, and otherwise loads the chosen game
 * scene and stops the menu state machine.
 */
using UnityEngine;
using Rentavel;
using System;

namespace DorriNix {
	///////////////////////////////////////////////////////////////////////////////////////////
	public class PBStateMainMenu_FadeOut : PBStateMainMenu_Base
	{
		public const string NAME = "Fade Out";

		public PBStateMainMenu_FadeOut() {
		}

		// ===============================================
		public override GBStartNextState DoEnable() {
			base.DoEnable();

			this.HasButtons = false;

			Controller.Background.FadeOut.SetActive(true);

			if(!this.TweenCache.Contains(IN_TWEEN_TAG)) {
				// The OUT animation is stored under the IN tag because base DoAction plays only
				// the IN entry before calling GetNextState.
				this.TweenCache.Add(IN_TWEEN_TAG, GBTween.CreateFromObject(Controller.Background.FadeOut, OUT_TWEEN_TAG, false));
			}

			return null;
		}

		// ===============================================
		protected override string GetNextState() {
			if(Machine.PrevStateName() == "Menu Main Page") {
				return "Store Page";
			}

			if(Machine.PrevStateName() == PBStateMainMenu_GameSelectPage.NAME) {
				// This is a reference comparison with the shared object that the game select
				// Unlock button puts in luggage.
				if(Luggage == PBStateMainMenu_GameSelectPage.UnlockFromGameSelect) {
					return "Store Page";
				}

				// The game number is 1-based. Saved index 0 loads scene "Game1", provided the
				// number is within 1..PLAYABLE_GAMES_COUNT.
				int gameIndex = PBSaveData.Instance.Globals.ActiveGameIndex.Value + 1;

				if(gameIndex >= 1 && gameIndex <= PBSaveData.PLAYABLE_GAMES_COUNT)
				{
					Application.LoadLevel("Game" + gameIndex);
					Machine.Stop();
					GBNativeActivityIndicator.ShowActivityIndicator(string.Empty, false);
					// Returning null here means base DoAction starts no further state, since the
					// machine was stopped and a new scene is loading.
					return null;
				} else {
					GB.LogWarning("Attempt to play invalid game: " + gameIndex, GB.LogType.ALL);
					return "Menu Main Page";
				}
			}

			// Any other previous state gets null, so no next state is started.
			return null;
		}

		// IGNORE INPUT AND USE DEFAULT NEXT STATE ======================================
		protected override string ProcessEscapeKey()
		{
			return null;
		}

		// IGNORE INPUT AND USE DEFAULT NEXT STATE ======================================
		protected override string ProcessButtonPress(GBButton button)
		{
			return null;
		}

		// ===============================================
		public override void DoDisable ()
		{
			base.DoDisable ();

			Controller.Background.FadeOut.SetActive(false);
		}

		// ===============================================
		public override string Name()
		{
			return NAME;
		}
	}
}
