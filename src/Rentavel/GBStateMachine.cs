using UnityEngine;
using Ext = Rentavel.GBDictionaryExtension;

using System;
using System.Collections;
using System.Collections.Generic;

namespace Rentavel
{
	/// <summary>
	/// The machine is itself a coroutine running Run. States are keyed by Name() and entered in
	/// FIFO order from _startQueue.
	/// </summary>
	[System.Serializable]
	public class GBStateMachine : GBCoroutine
	{
		#region Constructor
		public GBStateMachine( IGBCoroutineController controller ) : base()
		{
			this.Initialize( controller );
		}

		/// <summary>
		/// Creates its own child controller under the parent's controller.
		/// </summary>
		public GBStateMachine( GBStateMachine parent ) : base()
		{
			this.Initialize( parent.Controller );
		}

		private void Initialize( IGBCoroutineController controller )
		{
			// Must be set before Start hands this coroutine to the controller.
			this.ActionDelegate = this.Run;
			
			Controller = new GBCoroutineControllerChild( controller, null, string.Empty );
			// Remove first so that the custom yield processor is never registered twice.
			Controller.RemoveYieldInstructionProcessor( this.ProcessCustomYieldInstructions );
			Controller.AddYieldInstructionProcessor( this.ProcessCustomYieldInstructions );
		}
		#endregion

		#region serialized references
		[SerializeField] private GBState _activeState;
		[SerializeField] private GBState _prevState;
		[SerializeField] private GBState _nextState;
		
		[SerializeField] private GBCoroutineControllerChild _controller;

		[SerializeField] private Dictionary<string, GBState> _states = new Dictionary<string, GBState>();
		[SerializeField] private Queue<GBState> _startQueue = new Queue<GBState>();
		#endregion

		#region public interface
		public GBState ActiveState
		{
			get { return _activeState; }
			private set { _activeState = value; }
		}

		public GBState PrevState
		{
			get { return _prevState; }
			private set { _prevState = value; }
		}
		
		public GBState NextState
		{
			get { return _nextState; }
			private set { _nextState = value; }
		}

		[SerializeField]
		private UnityEngine.YieldInstruction _defaultYieldInstruction = GBYieldInstructions.ContinueFixedUpdate;
		public UnityEngine.YieldInstruction DefaultYieldInstruction
		{
			get
			{
				return _defaultYieldInstruction;
			}
			set
			{
				_defaultYieldInstruction = value;
			}
		}

		public GBCoroutineControllerChild Controller
		{
			get { return _controller; }
			private set { _controller = value; }
		}

		/// Called once to start the state machine. Only after this call has been
		/// made can other state machine functions such as PushState() be called.
		public void Start( string startingState, object luggage = null )
		{
			// The state is queued before the coroutine starts, so Run finds it on its first pass.
			this.EnqueueState( startingState, luggage );
			
			// Use cycle.Update to get ourselves into coroutine-land as fast as we can
			Controller.StartCoroutine( this, GBCoroutineStartCycle.Update );
		}
		
		public override void Stop()
		{
			base.Stop();
			// Clearing the queue keeps states queued before the stop from being entered later.
			_startQueue.Clear();
		}
		
		public override void Pause()
		{
			base.Pause();
			
			// Coroutines started through Controller are paused along with the machine.
			Controller.PauseAllGBCoroutines();
		}
		
		public override void Resume()
		{
			base.Resume();
			
			Controller.ResumeAllGBCoroutines();
		}

		public string PrevStateName()
		{
			return (PrevState != null) ? PrevState.Name() : null;
		}

		public GBState AddState(GBState state)
		{
			// Dictionary.Add throws on a duplicate name, so each name can be registered once.
			_states.Add( state.Name(), state );
			return state;
		}
		
		// Queues the named state and stops the action of the active state,
		// so that the queued state is started next.
		public void PushState( string stateName, object luggage = null )
		{
			// stateName must have been registered with AddState before this call.
			GBState action = _states.Get(stateName,null);
			action.Luggage = luggage;
			_startQueue.Enqueue( action );
			
			if( ActiveState != null )
			{
				// Forward state transition "immediately" so that a pending state change
				// is not cancelled, which would be the case if DoAction() runs.
				ActiveState.Stop();
			}
		}
		
		private void EnqueueState( string stateName, object luggage = null )
		{
			GBState action = _states.Get(stateName,null);
			action.Luggage = luggage;
			
			_startQueue.Enqueue( action );
		}
		
		// Returns true if the specified state is the current state, and false otherwise.
		public bool IsActiveState( GBState state )
		{
			return (ActiveState == state);
		}
        
		public string ActiveStateName()
		{
			return (ActiveState == null) ? "[null]" : ActiveState.Name();
		}
			
		#endregion

		private void StopCurrentState(GBState next)
		{
			if( ActiveState != null )
			{
				// NextState is set only while the leaving state runs DoDisable and its stop, then
				// cleared.
				NextState = next;
				ActiveState.DoDisable();
				ActiveState._ConfigureDisable();
				// A state entered again keeps the luggage it was just given.
				if( next != ActiveState ) ActiveState.Luggage = null;
				
				PrevState = ActiveState;
				NextState = null;
			}
		}

		// Internal state change control
		private IEnumerator Run()
		{
			while (true)
			{
				// Process the start queue. Start a new state and reset the queue on demand.
				while( _startQueue.Count > 0 )
				{
					GBState next = _startQueue.Dequeue();

					if( ActiveState != null )
					{
						// The old state is disabled before the new one is prepared.
						StopCurrentState( next );
					}
					
					ActiveState = next;
					ActiveState._ConfigurePrepare(this);
					
					GBStartNextState enableResult = ActiveState.DoEnable();
					if (enableResult != null)
					{
						// The processor below enqueues the target and lets the machine continue at
						// once, so this loop dequeues it next.
						yield return enableResult;
					}
					else
					{
						// PushState stops this coroutine, which lets the loop dequeue the next
						// state.
						yield return ActiveState._CreateCoroutine();
					}
				}

				// All states exhausted. Wait for things to settle.
				while( _startQueue.Count == 0 )
				{
					// Polls once per Update until something is queued.
					yield return GBYieldInstructions.ContinueUpdate;
				}
			}
		}

		// Convert this special YieldInstruction to a StartState() call, or abort
		private bool ProcessCustomYieldInstructions( object instruction, GBCoroutine coroutine, out object replacementInstruction )
		{
			if( instruction is GBStartNextState )
			{
				EnqueueState( ((GBStartNextState)instruction).StateName, ((GBStartNextState)instruction).Luggage );
				
				// Kill the coroutine
				if (coroutine == this)
				{
					// The machine keeps running so its loop can dequeue the state. Any other
					// coroutine, such as a state's action, is stopped.
					replacementInstruction = GBYieldInstructions.ContinueImmediately;					
				}
				else
				{
					replacementInstruction = GBYieldInstructions.Stop;
				}
				return true;
			}
			else
			{
				replacementInstruction = instruction;
				return false;
			}
		}
	}

}
