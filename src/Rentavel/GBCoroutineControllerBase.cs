using System.Collections.Generic;
using System;
using System.Reflection;
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// GBCoroutineControllerBase
	/// </summary>
	[Serializable]
	public abstract class GBCoroutineControllerBase : IGBCoroutineController
	{
		/// <summary>
		/// This sentinel tells StepNode to drop an already-finished coroutine without calling Stop
		/// on it again.
		/// </summary>
		private static readonly YieldInstruction RemoveStopped = new YieldInstruction();

		private GBSafeLinkedList<GBCoroutine> _updateRunners = new GBSafeLinkedList<GBCoroutine>();
		private GBSafeLinkedList<GBCoroutine> _fixedUpdateRunners = new GBSafeLinkedList<GBCoroutine>();
		private GBSafeLinkedList<GBCoroutine> _endOfFrameRunners = new GBSafeLinkedList<GBCoroutine>();

		private List<GBCustomYieldInstructionProcessor> _customProcessors = new List<GBCustomYieldInstructionProcessor>();

		/** Has the controller group been started? */
		[SerializeField]
		private bool _running;
		public bool Running
		{ 
			get { return _running; }	
			private set { _running = value; }
		}
		
		/** Has the controller group been paused?  This will be the result of either calling
		    PauseAllGBCoroutines or the linked GameObject is inactive */
		[SerializeField]
		private bool _paused;
		public bool Paused
		{ 
			// The controller also counts as paused whenever its linked object is inactive in the
			// hierarchy, without _paused being set.
			get { return _paused || (Link != null && !Link.activeInHierarchy); }	
			private set { _paused = value; }
		}

		/** The GameObject which this controller is linked to.  The controller will pause when this object is
			inactive and it will unpause when the GameObject becomes active again. */
		[SerializeField]
		private GameObject _link;
		public GameObject Link
		{
			get { return _link; }
		}

		private int _ID;

		[SerializeField]
		private string _controllerTag;

		public GBCoroutine StartCoroutine(GBCoroutine coroutine, GBCoroutineStartCycle startCycle = GBCoroutineStartCycle.Update)
		{
			// Create an action out of the Func producing the action
			coroutine._Start(this);
			
			switch (startCycle)
			{
			case GBCoroutineStartCycle.Update:
				_updateRunners.Add(coroutine);
				break;
			case GBCoroutineStartCycle.FixedUpdate:
				_fixedUpdateRunners.Add(coroutine);
				break;
			case GBCoroutineStartCycle.EndOfFrame:
				_endOfFrameRunners.Add(coroutine);
				break;
			}
			
			// Handle a clean start if not already running
			if (!Running)
			{
				Running = true;
				StartLoop();
			}

			return coroutine;
		}

		/**
			Implementation must start a process for running this controller's Update,
			FixedUpdate and EndOfFrame methods.
		*/
		protected abstract void StartLoop();
		protected abstract void StopLoop();

		public void StopAllGBCoroutines()
		{
			if (Running)
			{
				// Stop the Update(), FixedUpdate() and EndOfFrame()
				StopLoop();
			
				// The lists are cleared without calling Stop on their coroutines, so their states
				// stay as they were.
				Running = false;
				_updateRunners.Clear();
				_fixedUpdateRunners.Clear();
				_endOfFrameRunners.Clear();
			}
		}

		public GBCoroutineControllerBase(GameObject link = null, string tag = "")
		{
			_ID = GBCoroutineControllerCounter.NextID();
			_controllerTag = tag;
			SetCoroutineControllerLink(link);
		}

		public void PauseAllGBCoroutines()
		{
			Paused = true;
		}

		public void ResumeAllGBCoroutines()
		{
			Paused = false;
		}

		public void SetCoroutineControllerLink(GameObject obj)
		{
			_link = obj;
		}

		public void AddYieldInstructionProcessor(GBCustomYieldInstructionProcessor processor)
		{
			_customProcessors.Add(processor);
		}

		public void RemoveYieldInstructionProcessor(GBCustomYieldInstructionProcessor processor)
		{
			_customProcessors.Remove(processor);
		}
		
		public void Update()
		{
			if (!Paused) 
			{
				RunList(_updateRunners, GBYieldInstructions.ContinueUpdate);
			}
		}
		
		public void FixedUpdate()
		{
			if (!Paused) 
			{
				RunList(_fixedUpdateRunners, GBYieldInstructions.ContinueFixedUpdate);
			}
		}
		
		public void EndOfFrame()
		{
			// Remaining update renders GUI
			if (!Paused) 
			{
				RunList(_endOfFrameRunners, GBYieldInstructions.ContinueEndOfFrame);
				
				// Here if there are no more runners: kill the update runners after rendering completes
				// NOTE THAT THIS ORDER IS IMPORTANT - RENDERING IS THE LAST THING TO COMPLETE
				if (_updateRunners.Count == 0 && _fixedUpdateRunners.Count == 0 && _endOfFrameRunners.Count == 0)
				{
					StopAllGBCoroutines();
				}
			}
		}

		private void RunList(GBSafeLinkedList<GBCoroutine> runners, YieldInstruction defaultYield)
		{
			// Now, iterate the running coroutines
			LinkedListNode<GBCoroutine> node = runners.StartIteration();
			// The pause is checked on each node, so pausing from inside a coroutine stops the rest
			// of this pass.
			while (node != null && !Paused)
			{
				// Run co-routine
				StepNode(node, defaultYield, runners);
				
				node = runners.NextNode();
			}
			
			runners.StopIteration();
		}

		private object ProcessCustomYieldInstruction(object instruction, GBCoroutine coroutine)
		{
			for (int i = 0; i < _customProcessors.Count; i++)
			{
				object output;
				if (_customProcessors[i](instruction, coroutine, out output))
				{
					return output;
				}
			}

			return instruction;
		}

		private void StepNode(LinkedListNode<GBCoroutine> node, YieldInstruction defaultYield, GBSafeLinkedList<GBCoroutine> list)
		{
			// We can't run the main action if the child action exists and didn't finish
			// We have to check if the child action exists still;
			// it may have been interrupted from outside of the action
			if (node.Value.YieldChild != null)
			{
				if (node.Value.YieldChild.Running() || node.Value.YieldChild.Paused())
				{
					return;
				}
				else
				{
					// Removing child of parent
					node.Value.YieldChild = null;
				}
			}

			// Unlike YieldChild, WaitFor is never cleared here, so it keeps being checked.
			if (node.Value.WaitFor != null)
			{
				if (node.Value.WaitFor.Running() || node.Value.WaitFor.Paused())
				{
					return;
				}
			}
			
			bool aborted = false;
			
			object instruction = StepCoroutine(node.Value, defaultYield, out aborted);

			// Process the instruction with the list of custom processors
			instruction = ProcessCustomYieldInstruction(instruction, node.Value);

			// ContinueImmediately means that the action finished normally,
			// but should run immediately
			if (instruction == GBYieldInstructions.ContinueImmediately)
			{
				// The same node steps again now, so an action that keeps yielding
				// ContinueImmediately never gives back control.
				StepNode(node, defaultYield, list);
			}
			// Stop means the action finished normally and 
			// should not continue running (Stop, or null)
			else if (instruction == GBYieldInstructions.Stop || instruction == RemoveStopped)
			{
				// Only stop the co-routine if the action stopped, not if the runner was stopped
				if (instruction == GBYieldInstructions.Stop)
					node.Value.Stop(aborted); 
				
				list.Remove(node);

				// NOTE THAT WE HAVE ALREADY ITERATED THIS
				// we don't need to try to run if the controller was stopped completely
				// so, we need to try run the yield parent immediately
				TryRunYieldParent(node, defaultYield, list);
			}
			// Switch the co-routine to the normal list if it is in a different one
			else if (instruction == GBYieldInstructions.ContinueUpdate)
			{
				if (list != _updateRunners)
				{
					// The node is added to the target list before it is removed from the current
					// one, while the safe list is mid-iteration.
					_updateRunners.Add(node.Value);
					list.Remove(node);
				}
			}
			else if (instruction == GBYieldInstructions.ContinueFixedUpdate)
			{
				if (list != _fixedUpdateRunners)
				{
					_fixedUpdateRunners.Add(node.Value);
					list.Remove(node);
				}
			}
			else if (instruction == GBYieldInstructions.ContinueEndOfFrame)
			{
				if (list != _endOfFrameRunners)
				{
					_endOfFrameRunners.Add(node.Value);
					list.Remove(node);
				}
			}
			// The action has not finished, return an instruction to yield the controller to start a child GBCoroutine
			else if (instruction is GBCoroutine)
			{
				// Yield the controller to the coroutine instruction
				node.Value.YieldChild = (GBCoroutine)instruction;
				node.Value.YieldChild.YieldParent = node.Value;
				
				// A child that was already started elsewhere is only linked here and is not
				// started a second time.
				if (node.Value.YieldChild.Pending())
				{
					StartCoroutine(node.Value.YieldChild);
				}
			}
			// Convert old fashioned Unity yield instructions into GBCoroutines
			else if (instruction is WaitForSeconds)
			{
				WaitForSeconds scd = (WaitForSeconds)instruction;
				// The wait time is read by reflection from Unity's private m_Seconds field, so it
				// relies on that internal name.
				float seconds = (float)typeof(WaitForSeconds).GetField("m_Seconds", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scd);

				node.Value.YieldChild = new GBWaitForSeconds(seconds);
				node.Value.YieldChild.YieldParent = node.Value;
				
				StartCoroutine(node.Value.YieldChild);
			}
			// Unity Coroutines are not supported since the control over execution is not fully exposed
			// to me as the developer (there is no way to stop the yield return manager from advancing them)
			else if (instruction is Coroutine)
			{
				throw new Exception("Yielding on a Unity Coroutine is not supported.  GBCoroutine=" + node.Value.Tag);
			}
		}

		private object StepCoroutine(GBCoroutine coroutine, YieldInstruction defaultYield, out bool aborted)
		{
			aborted = false;
			
			// A coroutine that cannot step yet returns the current list's own yield, which keeps
			// it where it is.
			if (Paused || coroutine.Pending() || coroutine.Paused()) 
				return defaultYield;
			else if (coroutine.Finished())
				// Kill continuation (aka Stop())
				return RemoveStopped;
			// Only step if it is running.  If it is paused, we will return nothing so that
			// the controller will put it back on its list; later when it is restarted it will be 
			// run again
			else if (coroutine.Running())
			{
				// Always stop if the iterator says so
				object instruction = GBYieldInstructions.Stop;
				// When the iterator ends, the result stays Stop. If the action stopped itself
				// mid-step, the result is also Stop, with aborted set.
				if (coroutine.Action.MoveNext())
				{
					// Still running?  Return the instruction
					if (coroutine.Running()) 
						instruction = coroutine.Action.Current;
					// Switched to pause?  Return blank for later
					else if (coroutine.Paused()) 
						instruction = defaultYield;
					// Otherwise it was stopped (GBCoroutineState.Finished) or aborted (GBCoroutineState.Aborted)
					else
						aborted = coroutine.State == GBCoroutineState.Aborted;
				}
				
				return instruction;
			}
			else
				throw new Exception("Unexpected coroutine step.  Coroutine=" + coroutine.Tag + "; state=" + coroutine.State);
		}

		/**
			Can't use the GBCoroutine.YieldParent since that reflects which coroutine
			did the Yield'ing, and does not correspond to the value in Iterator.Current.
			That is, we need to know which coroutine was returned by the action, and
			serviced by the controller.
		*/
		private void TryRunYieldParent(LinkedListNode<GBCoroutine> node, YieldInstruction defaultYield, GBSafeLinkedList<GBCoroutine> list)
		{
			// Only a parent that is still Running and already passed in this same list is stepped.
			if (node.Value.YieldParent != null && node.Value.YieldParent.Running())
			{
				// It may or may not be in any of the lists being iterated:
				// Search for it in the list of already iterated nodes
				LinkedListNode<GBCoroutine> parent = list.FindAlreadyIterated(node.Value.YieldParent);
				if (parent != null)
				{
					StepNode(parent, defaultYield, list);
				}
			}
		}

		public int ControllerID() { return _ID; }
		public string ControllerTag() { return _controllerTag; }
	}
}
