/*
 * Turns mouse input on a collider into press, release and trigger handling for a push or toggle
 * button. The OnMouse callbacks only queue events while the button is active. The StateUpdate
 * coroutine, started in Start on the update cycle, drains that queue in arrival order and yields a
 * GBCoroutine per handler. Handlers change State, return any visuals coroutine from subclass
 * overrides, and DoMouseTrigger records telemetry and raises Triggered.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

namespace Rentavel {

public class GBButton : GBMonoBehaviour {
	
	public enum ButtonState {
		Up,
		Down,
		/// <summary>
		/// Same value as Up, so Enabled and Up compare equal.
		/// </summary>
		Enabled = Up
	}
	
	//---------------------------------------
	// EVENTS
	//---------------------------------------
	
	private enum MouseEvents {
		UpAsButton,
		Down,
		Exit
	}
	
	//---------------------------------------
	// PUBLIC VARIABLES
	//---------------------------------------
	
	public bool    IsToggle = false;
	public bool    TriggerOnUp = true;
	public string  Name = string.Empty;
	public string  TelemtryArea = string.Empty;
	public bool    SendTelemetry = true;
	public GBAudioClip  PressSound;
	public bool    Disabled = false;
	
	private string                     runtimeArea;
	private Queue<MouseEvents>         EventQueue = new Queue<MouseEvents>();
	private GBCoroutine                Runner;
	
	//---------------------------------------
	// EVENTS
	//---------------------------------------
	
	public event EventHandler                 Triggered;
	
	//---------------------------------------
	// PROPERTIES
	//---------------------------------------
	
	public ButtonState State { get; private set; }
	
	//---------------------------------------
	// INTIALIZATION
	//---------------------------------------
	
	protected virtual void Reset() { }
	
	//---------------------------------------
	// MONO
	//---------------------------------------
	
	protected virtual void Awake() {
		// The area is fixed once here, and an empty TelemtryArea falls back to the analytics
		// default area current at Awake.
		if (SendTelemetry == true) {
			runtimeArea = TelemtryArea;
			if (string.IsNullOrEmpty(runtimeArea)) {
				runtimeArea = GBAnalytics.GetCurrentDefaultArea();
			}
		}
	}
	protected void Start() {
		// The sound plays from this object unless another parent was assigned.
		if (PressSound.Parent == null) {
			PressSound.Parent = gameObject;
		}
		
		Runner = new GBCoroutine(StateUpdate);
		StartCoroutine(Runner, GBCoroutineStartCycle.Update);
	}
	
	//----------------------------------
	// COROUTINES
	//----------------------------------
	
	public IEnumerator StateUpdate() {
		while(true) {
			// Events queued before or during deactivation are dropped, not replayed later.
			if (Active() == false) {
				EventQueue.Clear();
			}
			
			while (EventQueue.Count > 0) {
				MouseEvents next = EventQueue.Dequeue();
				switch(next) {
					case MouseEvents.Down:
						yield return new GBCoroutine(ProcessMouseDown);
						break;
						
					case MouseEvents.UpAsButton:
						yield return new GBCoroutine(ProcessMouseUpAsButton);
						break;
						
					case MouseEvents.Exit:
						yield return new GBCoroutine(ProcessMouseExit);
						break;
				}
				
				if (Active() == false) {
					EventQueue.Clear();
				}
			}
			
			yield return GBYieldInstructions.ContinueUpdate;
		}
	}
	
	//----------------------------------
	// PUBLIC
	//----------------------------------
	
	public bool Active() {
		return gameObject.activeInHierarchy && !Disabled;
	}
	
	public bool IsDown() {
		return State == ButtonState.Down;
	}
	
	public bool IsUp() {
		return State == ButtonState.Up;
	}
	
	//----------------------------------
	// INPUT HANDELING
	//----------------------------------
	
	void OnMouseDown() {
		if (this.Active()) {
			EventQueue.Enqueue(MouseEvents.Down);
		}
	}
	
	void OnMouseUpAsButton() {
		if (this.Active()) {
			EventQueue.Enqueue(MouseEvents.UpAsButton);
		}
	}
	
	void OnMouseExit() {
		if (this.Active()) {
			EventQueue.Enqueue(MouseEvents.Exit);
		}
	}
	
	IEnumerator ProcessMouseDown() {		
		// A toggle flips here only when TriggerOnUp is false; otherwise ProcessMouseUpAsButton
		// flips it. A push button goes Down and ignores a repeated down.
		if (IsToggle) {
			if (!TriggerOnUp) {
				PressSound.Play();
				yield return _PressedToggle();
				DoMouseTrigger();
			}
		}
		else if (State != ButtonState.Down) {
			PressSound.Play();
			yield return _SetMouseDown();
			
			if (!TriggerOnUp) {
				DoMouseTrigger();
			}
		}
	}
	
	/// <summary>
	/// A push button returns to Up and triggers only if it was still Down, so a release after
	/// ProcessMouseExit does nothing.
	/// </summary>
	IEnumerator ProcessMouseUpAsButton() {		
		if (IsToggle) {
			if (TriggerOnUp) {
				yield return _PressedToggle();
				DoMouseTrigger();
			}
		}
		else if (State != ButtonState.Up) {
			yield return _SetMouseUp();

			if (TriggerOnUp) {
				DoMouseTrigger();
			}
		}
	}
	
	IEnumerator ProcessMouseExit() {
		// Dragging off a held push button releases it without triggering, and toggles ignore exit.
		if (!IsToggle && State == ButtonState.Down) {
			yield return _SetMouseUp();
		}
	}
	
	//----------------------------------
	// UTILITY
	//----------------------------------
	
	public virtual void SetVisualsImmediately(ButtonState state) {
		// Sets State without running visuals or triggering; subclasses override this to update
		// appearance at once.
		State = state;
	}
	
	/// <summary>
	/// Both return null here; subclasses return their press and release visuals, which the handlers
	/// yield.
	/// </summary>
	protected virtual GBCoroutine DoMouseDownVisuals() { return null; }
	protected virtual GBCoroutine DoMouseUpVisuals() { return null; }
	
	GBCoroutine _SetMouseDown() {
		State = ButtonState.Down;
		return DoMouseDownVisuals();
	}
	
	GBCoroutine _SetMouseUp() {
		State = ButtonState.Up;
		return DoMouseUpVisuals();
	}
	
	GBCoroutine _PressedToggle() {
		if (State == ButtonState.Down) {
			return _SetMouseUp();
		}
		else {
			return _SetMouseDown();
		}
	}
	
	void DoMouseTrigger() {
		// Telemetry is recorded before Triggered subscribers run, with this button as sender.
		if (SendTelemetry == true) {
			GBAnalytics.Instance.TrackDesignEventWithArea(runtimeArea, "Button", Name);
		}
		if (Triggered != null) {
			Triggered(this, EventArgs.Empty);
		}
	}
}
}
