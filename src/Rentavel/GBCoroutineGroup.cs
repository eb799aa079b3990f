using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// GBCoroutineGroup
	/// </summary>
	[Serializable]
	public class GBCoroutineGroup : GBCoroutine
	{
		[SerializeField]
		internal LinkedList<GBCoroutine> _runners = new LinkedList<GBCoroutine>();

		public int Count { get { return _runners.Count; } }
		
		public GBCoroutineGroup(params GBCoroutine[] args) : base()
		{
			Add(args);
		}
		
		public GBCoroutineGroup(string tag, params GBCoroutine[] args) : base(tag)
		{
			Add(args);
		}
		
		/// <summary>
		/// Children stay in the order they were added. Children added after the start are never
		/// started by the group.
		/// </summary>
		public void Add(params GBCoroutine[] args)
		{
			for (int i = 0; i < args.Length; ++i)
			{
				// Always add to the end of the queue to avoid jumping ahead
				// and breaking the sequence
				_runners.AddLast(args[i]);
			}
		}

		public void ProcessChild(Action<GBCoroutine> callback)
		{
			LinkedListNode<GBCoroutine> node = _runners.First;
			
			while (node != null)
			{
				callback(node.Value);

				node = node.Next;
			}
		}
		
		internal override void _Start(IGBCoroutineController controller)
		{
			// Start all children running
			LinkedListNode<GBCoroutine> node = _runners.First;
			while (node != null)
			{
				LinkedListNode<GBCoroutine> next = node.Next; // Is stored before modifying the node
				// Only Pending children are started and kept. Any already started are dropped from
				// the group and are not stopped by it.
				if (node.Value.Pending())
				{
					// Start the child co-routines as children of the controller
					controller.StartCoroutine(node.Value);
				}
				else
				{
					// Remove coroutines that are already running since they may be a child of something else
					_runners.Remove(node);
				}

				node = next;
			}
			
			// Set ours running and ok to iterator node
			ActionDelegate = Run;
			base._Start(controller);
		}
		
		public override void Stop() 
		{
			// Stop all children
			LinkedListNode<GBCoroutine> node = _runners.First;
			while (node != null)
			{
				// Children are stopped before the list is cleared, and Stop is then called on the
				// group itself.
				node.Value.Stop();

				node = node.Next;
			}

			// Dereference children
			_runners.Clear();

			base.Stop();
		}

		private IEnumerator Run()
		{
			while (true)
			{
				LinkedListNode<GBCoroutine> node = _runners.First;
				while (node != null)
				{
					LinkedListNode<GBCoroutine> next = node.Next; // Is stored before modifying the node

					// Remove anything that is finished since we no longer have to track them; a
					// paused child is still to finish.
					if (node.Value.State != GBCoroutineState.Running && node.Value.State != GBCoroutineState.Paused)
					{
						_runners.Remove(node);
					}
					
					node = next;
				}
				
				// The group finishes once no child is still running or paused, and an empty group
				// finishes on its first step.
				if (_runners.Count == 0)
				{
					// Stop this action and don't wait
					yield return GBYieldInstructions.Stop;
				}
				else
				{
					yield return GBYieldInstructions.ContinueUpdate;
				}
			}
		}
	}
}
