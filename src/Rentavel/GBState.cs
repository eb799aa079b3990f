/*
 * Runs one state of a GBStateMachine and acts as a coroutine controller for work started inside
 * it. The machine first calls _ConfigurePrepare, which creates a child controller under the
 * machine's controller, and then calls DoEnable. When DoEnable returns null, the machine calls
 * _CreateCoroutine to wrap DoAction. Stop, Pause and Resume reach only that action coroutine, and
 * _ConfigureDisable ends it when the machine leaves the state.
 */
using UnityEngine;
using Ext = Rentavel.GBDictionaryExtension;

using System.Collections;
using System.Collections.Generic;

namespace Rentavel
{
	public class GBState : IGBCoroutineController
	{
		private bool _running;
		
		private GBStateMachine _machine;
		
		/// <summary>
		/// Created in _ConfigurePrepare; every IGBCoroutineController method below forwards to it,
		/// so those methods need the state to have been prepared first.
		/// </summary>
		private IGBCoroutineController _stateControllerInstance;

		public bool Running
		{
			get 
			{
				return _running;
			}
			private set
			{
				_running = value;
			}
		}
		public object Luggage { get; internal set; }
		
		public GBStateMachine Machine
		{
			get
			{
				return _machine;
			}
			internal set
			{
				_machine = value;
			}
		}
		
		internal GBCoroutine Action { get; private set; }

		internal void _ConfigurePrepare(GBStateMachine machine)
		{
			Machine = machine;
			
			_stateControllerInstance = new GBCoroutineControllerChild(Machine.Controller, null, string.Empty);
			
			Running = true;
		}
		/// <summary>
		/// Keeps the new coroutine in Action so that Stop, Pause and Resume can reach it.
		/// </summary>
		internal GBCoroutine _CreateCoroutine()
		{
			Action = new GBCoroutine(DoAction);
			return Action;
		}
		
		#region Default Event Methods
		// The Re-Routing allows for clean class definition scrolling
		public virtual GBStartNextState DoEnable()
		{
			return null;
		}
		/// <summary>
		/// The default action yields a single ContinueUpdate and then ends.
		/// </summary>
		public virtual IEnumerator DoAction()
		{
			yield return GBYieldInstructions.ContinueUpdate;
		}
		public virtual void DoDisable()
		{
		}
		public virtual void DoPause()
		{
		}
		public virtual void DoResume()
		{
		}
		#endregion
		
		// Every state has to provide its name.
		public virtual string Name()
		{
			// Must be overridden: AddState uses the name as the dictionary key, so a state without
			// one cannot be added.
			throw new System.InvalidOperationException("State name is not defined.");
		}
			
		#region State Methods
		/// <summary>
		/// Does nothing until _CreateCoroutine has run, because Action is still null.
		/// </summary>
		public void Stop()
		{
			if( Action != null )
			{
				Action.Stop();
			}
		}
		public void Pause()
		{
			if( Action != null )
			{
				Action.Pause();
			}
		}
		public void Resume()
		{
			if( Action != null )
			{
				Action.Resume();
			}
		}
		#endregion
			
		/// <summary>
		/// Clears Running before stopping the action; the machine calls this right after DoDisable.
		/// </summary>
		internal void _ConfigureDisable()
		{
			Running = false;
			if( Action != null )
			{
				Action.Stop();
			}
		}

		#region IGBCoroutineController implementation
		public GBCoroutine StartCoroutine( GBCoroutine coroutine, GBCoroutineStartCycle startCycle = GBCoroutineStartCycle.Update )
		{
			return _stateControllerInstance.StartCoroutine( coroutine, startCycle );
		}
		
		public void StopAllGBCoroutines()
		{
			_stateControllerInstance.StopAllGBCoroutines();
		}
		
		public void PauseAllGBCoroutines()
		{
			_stateControllerInstance.PauseAllGBCoroutines();
		}
		
		public void ResumeAllGBCoroutines()
		{
			_stateControllerInstance.ResumeAllGBCoroutines();
		}
		
		public void SetCoroutineControllerLink( GameObject obj )
		{
			_stateControllerInstance.SetCoroutineControllerLink( obj );
		}

		public void AddYieldInstructionProcessor( GBCustomYieldInstructionProcessor processor )
		{
			_stateControllerInstance.AddYieldInstructionProcessor( processor );
		}
		public void RemoveYieldInstructionProcessor( GBCustomYieldInstructionProcessor processor )
		{
			_stateControllerInstance.RemoveYieldInstructionProcessor( processor );
		}

		public int ControllerID()
		{
			return _stateControllerInstance.ControllerID();
		}
		
		public string ControllerTag()
		{
			return _stateControllerInstance.ControllerTag();
		}
		#endregion
	}
}
