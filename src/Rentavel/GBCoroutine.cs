using System.Collections;
using System;
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// GBCoroutine
	/// </summary>
	[Serializable]
	public class GBCoroutine : YieldInstruction
	{
		[SerializeField]
		private IEnumerator _action;

		internal IEnumerator Action
		{
			get { return _action; }
			private set { _action = value; }
		}

		private Func<IEnumerator> _actionTemplate;
		protected Func<IEnumerator> ActionDelegate
		{
			get { return _actionTemplate; }
			set { _actionTemplate = value; }
		}

		[SerializeField]
		private GBCoroutineState _state;
		public GBCoroutineState State
		{ 
			get { return _state; }	
			private set { _state = value; }
		}

		///**
		//	Fires when the coroutine is stopped in any way (whether it finished, was aborted, or was interrupted)
		//*/
		public event EventHandler Stopped;
		
		[SerializeField]
		private GBCoroutine _yieldChild;
		internal GBCoroutine YieldChild
		{
			get { return _yieldChild; }
			set { _yieldChild = value; }
		}

		[SerializeField]
		private GBCoroutine _yieldParent;
		internal GBCoroutine YieldParent
		{
			get { return _yieldParent; }
			set { _yieldParent = value; }
		}

		[SerializeField]
		private bool _controlYieldedCoroutine = true;
		public bool ControlYieldedCoroutine
		{
			get { return _controlYieldedCoroutine; }
			private set { _controlYieldedCoroutine = value; }
		}

		[SerializeField]
		private GBCoroutine _waitFor;
		public GBCoroutine WaitFor
		{
			get { return _waitFor; }
			set { _waitFor = value; }
		}

		[SerializeField]
		private bool _trace = false;
		internal bool Trace
		{
			get { return _trace; }
			set { _trace = value; }
		}
		
		[SerializeField]
		private string _tag = string.Empty;
		public string Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		/// <summary>
		/// Without an action, _Start must be overridden, as GBCoroutineGroup does, or
		/// ActionDelegate() will fail.
		/// </summary>
		public GBCoroutine(string tag = null)
		{
			if (tag == null) tag = string.Empty;
			Tag = tag;
		}

		public GBCoroutine(Func<IEnumerator> action, string tag = null)
		{
			ActionDelegate = action;
			if (tag == null) tag = string.Empty;
			Tag = tag;
		}

		internal virtual void _Start(IGBCoroutineController runner)
		{
			State = GBCoroutineState.Running;
			// A new iterator is created on each start, so the delegate must return a fresh
			// enumerator.
			Action = ActionDelegate();
		}

		internal virtual void Stop(bool aborted)
		{
			// The state is set before Stop(), so the Finished() check there keeps Finished and
			// does not change it to Aborted.
			State = aborted ? GBCoroutineState.Aborted : GBCoroutineState.Finished;
			Stop();
		}

		///**
		//	Interrupt the coroutine and kill all child coroutines.  
		//	You cannot restart the coroutine, but you can create a new one with the same action.
		//*/
		public virtual void Stop()
		{
			// A null Action marks a coroutine that was never started or was already stopped, so
			// repeated Stop calls do nothing.
			if (Action != null)
			{
				if (!Finished()) State = GBCoroutineState.Aborted;
				// Stopped fires before the child is stopped, so listeners still see YieldChild
				// set.
				if (Stopped != null) Stopped(this, EventArgs.Empty);
				Action = null;

				if (ControlYieldedCoroutine && YieldChild != null)
				{
					YieldChild.Stop();
					YieldChild = null;
					YieldParent = null;
				}
			}
		}

		///**
		//	Can only pause a coroutine which is running; that is, you cannot pause a coroutine at the beginning
		//	or end of an action.  If you need to pause an entire controller, use PauseAllGBCoroutines
		//*/
		public virtual void Pause()
		{
			// Pending and finished coroutines ignore Pause, and the pause passes down only to a
			// controlled child.
			if (Running())
			{
				State = GBCoroutineState.Paused;
				if (ControlYieldedCoroutine && YieldChild != null) YieldChild.Pause();
			}
		}

		///**
		// 	Resume a paused coroutine.  Does not apply to coroutines that have not started running or
		//	that have finished running.
		//*/
		public virtual void Resume()
		{
			if (Paused())
			{
				State = GBCoroutineState.Running;
				if (ControlYieldedCoroutine && YieldChild != null) YieldChild.Resume();
			}
		}

		/**
			The coroutine is added to a controller, but not yet started.
			Controllers will wait until coroutines are no longer Pending
			to give them control.
		*/
		public bool Pending()
		{
			return State == GBCoroutineState.Pending;
		}

		/**
			The coroutine is currently running.
		*/
		public bool Running()
		{
			return State == GBCoroutineState.Running;
		}

		/**
			The coroutine is paused and will not be stepped until it is resumed.
		*/
		public bool Paused()
		{
			return State == GBCoroutineState.Paused;
		}

		/**
			This coroutine has completed its run.  The coroutine
			cannot be restarted.
		*/
		public bool Finished()
		{
			return State == GBCoroutineState.Finished || State == GBCoroutineState.Aborted;
		}
	}
}
