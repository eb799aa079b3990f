using UnityEngine;
using System.Collections;
using Rentavel;
using System;
using System.Collections.Generic;

namespace DorriNix {
	///////////////////////////////////////////////////////////////////////////////////////////
	public abstract class PBStateMainMenu_Base : GBState
	{ 
		// TWEENS ===============================================
		protected const string IN_TWEEN_TAG = "IN";
		protected const string OUT_TWEEN_TAG = "OUT";
		protected GBTweenCache TweenCache = new GBTweenCache();

		// ===============================================
		protected PBMainMenuController Controller
		{ 
			get {
				// Always resolves the controller singleton; it must exist before a state is
				// enabled.
				return GBSingletonMonoBehaviour<PBMainMenuController>.Instance;
			}
		}

		// ===============================================
		protected object LuggageForNextState
		{ 
			get;
			set;
		}

		// ===============================================
		private List<GBButton> buttons = new List<GBButton>();
		private GBButton Pressed
		{ 
			get;
			set;
		}

		// ===============================================
		private bool EscapeKeyPressed
		{ 
			get;
			set;
		}

		protected bool HasButtons = true;


		// ===============================================
		protected void RegisterButton(GBButton button)
		{ 
			this.buttons.Add(button);
		}

		// ===============================================
		public override GBStartNextState DoEnable()
		{ 
			// Resets the state for each visit; subclasses call this first and register their
			// buttons after it.
			this.LuggageForNextState = null;
			this.buttons.Clear();
			this.Pressed = null;
			this.EscapeKeyPressed = false;

			return null;
		}

		// ===============================================
		private void EnableButtons()
		{
			for(int i = 0; i < this.buttons.Count; i++) {
				// Removes before adding so a handler is never attached twice over repeated loop
				// passes.
				this.buttons[i].Triggered -= this.ButtonPressed;
				this.buttons[i].Triggered += this.ButtonPressed;
			}
		}

		// ===============================================
		private void DisableButtons()
		{
			for(int i = 0; i < this.buttons.Count; i++) {
				this.buttons[i].Triggered -= this.ButtonPressed;
			}
		}

		// ===============================================
		protected virtual void DoPreloadArt()
		{ 
		}

		// ===============================================
		private GBCoroutine AnimateIn()
		{ 
			return this.TweenCache.CreateTween(IN_TWEEN_TAG);
		}

		// ===============================================
		private GBCoroutine AnimateOut()
		{
			return this.TweenCache.CreateTween(OUT_TWEEN_TAG);
		}

		// ===============================================
		protected virtual string GetNextState()
		{ 
			return null;
		}

		// ===============================================
		protected virtual void AnimateInComplete()
		{
		}

		// THIS IS THE "DoAction" OF THE GENERICAL STATE CLASS BUT HERE IT IS OVERRIDDEN WITH A METHOD
		// THAT COMPLETES ANIMATIONS, BUILDS A MENU SCREEN, WAITS FOR USER INPUT, DETERMINES THE
		// APPROPRIATE ANIMATION TO RUN BEFORE NEW STATE, AND RETURNS STRING RESULT OF
		// THE PROCESS BUTTON PRESS TO FORM THE NEW STATE. 
		// ===============================================
		public override IEnumerator DoAction()
		{
			// Runs the in animation from its start pose, waits 0.2 s, then waits for it to finish
			// before taking input.
			DoPreloadArt();

			// PLAY IN ANIMATIONS
			GBCoroutine coro = AnimateIn();

			if(coro != null) {
				// Every tween is snapped to its start first, so elements don't flash at their rest
				// position during the delay.
				GBTween.ProcessTweens(coro, (c) => c.SetToStart());
			}

			yield return new GBWaitForSeconds(0.2f);

			yield return coro;

			AnimateInComplete();

			// Button states loop until a handler gives a state name; a null name re-arms input and
			// keeps waiting.
			if(this.HasButtons) {
				do {
					this.Pressed = null;

					// LISTEN FOR MOUSE CLICKS
					this.EnableButtons();

					// WAIT UNTIL SOMETHING IS CLICKED
					while(this.Pressed == null && !this.EscapeKeyPressed) {
						// Polled every frame; a button press and Escape in the same wait are
						// settled in favour of Escape.
						this.EscapeKeyPressed = Input.GetKeyDown(KeyCode.Escape);

						yield return GBYieldInstructions.ContinueUpdate;
					}

					// TURN OFF LISTENING
					this.DisableButtons();

					// FIND AND RUN THE APPROPRIATE CALLBACK BASED OFF THE TRIGGERED BUTTON
					string nextState;
					if(this.EscapeKeyPressed)
					{
						nextState = ProcessEscapeKey();
						EscapeKeyPressed = false;
					}
					else {
						nextState = ProcessButtonPress(Pressed);
					}

					if(nextState == null) {
						continue;
					}

					// PLAY OUT ANIMATIONS
					yield return AnimateOut();

					// IF THERE IS A NEW STATE TO GO TO, RETURN IT.
					if(nextState != null) {
						yield return new GBStartNextState(nextState, LuggageForNextState);
					}
				}
				while(true);
			} else {
				// States without buttons go on right after the in animation, without an out
				// animation.
				string nextStateName = GetNextState();

				if(!string.IsNullOrEmpty(nextStateName)) {
					yield return new GBStartNextState(GetNextState(), LuggageForNextState);
				}
			}
		}

		// ===============================================
		private void ButtonPressed(object sender, EventArgs args)
		{
			this.Pressed = sender as GBButton;
		}

		// ===============================================
		protected abstract string ProcessButtonPress(GBButton button);

		// ===============================================
		protected abstract string ProcessEscapeKey();
	}
}
