using UnityEngine;
using System;
using System.Collections.Generic;

namespace Rentavel
{
	// A linked list that can be iterated over safely even if elements are being added or removed
	//	during the iteration. If elements are added during iteration, they will become visible
	//	after the current elements of the same iteration. If elements are removed, they are skipped
	//	by the running iteration and taken out of the list when the iteration stops.
	// The GBSafeLinkedList cannot hold value types directly, but only reference-types or wrappers like 'Nullable'.
	public class GBSafeLinkedList<T>
	{
		/// <summary>
		/// Iteration phase: Not when idle, Current while walking the main list, Additions while
		/// walking items added during this iteration.
		/// </summary>
		private enum IterateState
		{
			Not,
			Current,
			Additions
		}
		private IterateState State;

		private LinkedListNode<T> _next = null;

		private LinkedList<T> Current = new LinkedList<T>();

		private LinkedList<T> Additions = new LinkedList<T>();
		/// <summary>
		/// Values scheduled for removal stay in Current until StopIteration, so the node held in
		/// _next never gets unlinked mid-walk.
		/// </summary>
		private List<T> Removals = new List<T>();

		// A GBSafeLinkedList can only be created for nullable types.
		// An exception is raised for non-nullable value types.
		static GBSafeLinkedList()
		{
			// reason for using .IsClass instead of .IsValueType: strings!
			Type t = typeof(T);
			if(( Nullable.GetUnderlyingType( t ) == null ) && (!t.IsClass) )
			{
				throw new InvalidOperationException("Type must be nullable.");
			}
		}

		public int Count
		{
			get
			{
				if(State == IterateState.Not)
				{
					return Current.Count;
				}
				else
				{
					// Removals only hold items still in Current, and Additions never overlap
					// Current. For example, 5 current - 1 removal + 2 additions = 6.
					return Current.Count - Removals.Count + Additions.Count;
				}
			}
		}

		public void Add(T item)
		{
			// Values are unique. While iterating, re-adding an item scheduled for removal just
			// cancels that removal, so it keeps its place in Current.
			if (State == IterateState.Not)
			{
				if (!Current.Contains(item))
				{
					Current.AddLast(item);
				}
			}
			else if (Removals.Contains(item))
			{
				// remove it from the removal list
				Removals.Remove(item);
			}
			else
			{
				if (!Additions.Contains(item) && !Current.Contains(item))
				{
					Additions.AddLast(item);
				}
			}
		}

		public void Remove(LinkedListNode<T> item)
		{
			Remove(item.Value);
		}

		public void Remove(T item)
		{
			if (State == IterateState.Not)
			{
				  Current.Remove(item);
			}
			else
			{
				// if the item is pending list of addition, we simply remove it
				if (Additions.Contains(item))
				{
					// Pending additions were never linked into Current, so dropping them at once
					// cannot disturb the running walk.
					Additions.Remove(item);
				}
				else
				{ 
					// add it to the removal list if it is in the current list
					if (!Removals.Contains(item) && Current.Contains(item))
					{
						Removals.Add(item);
					}
				}
			}
		}

		public LinkedListNode<T> Find(T item)
		{
			if (item == null)
			{
				return null;
			}

			if (State == IterateState.Not)
			{
				return Current.Find(item);
			}

			// Additions are searched first. A Current match that is scheduled for removal counts
			// as absent.
			LinkedListNode<T> node = Additions.Find(item);
			if (node == null)
			{
				node = Current.Find(item);
				if ( (node != null) && Removals.Contains(item))
				{
					node = null;
				}
			}
			return node;
		}

		// Find an element that has NOT been iterated yet
		public LinkedListNode<T> FindNotIterated(T item)
		{
			LinkedListNode<T> node = Find(item);
			if ((node != null) && p_IsPending(node))
			{
				return node;
			}
			return null;
		}

		// Find an element that HAS been iterated yet
		public LinkedListNode<T> FindAlreadyIterated(T item)
		{
			LinkedListNode<T> node = Find(item);
			if ((node != null) && !p_IsPending(node))
			{
				return node;
			}
			return null;
		}

		/// <summary>
		/// Pending means still ahead of the iterator: after _next in the list being walked, or
		/// anywhere in Additions while Current is still being walked. Both searches are linear.
		/// </summary>
		private bool p_IsPending(LinkedListNode<T> n)
		{
			if (State == IterateState.Not)
			{
				// If we are not currently iterating, the item's "already iterated" status
				//	is undefined, so we pretend it hasn't been iterated
				return true;
			}
			else
			{
				// Search the rest of the list being iterated
				LinkedListNode<T> node = _next;
				while (node != null)
				{
					if (node == n)
					{
						return true;
					}
					node = node.Next;
				}

				// If we are still iterating over the Current", search the "Additions"
				if (State == IterateState.Current)
				{
					node = Additions.First;
					while (node != null)
					{
						if (node == n)
						{
							return true;
						}
						node = node.Next;
					}
				}
				return false;
			}
		}

		// Starts iteration with the first element
		public LinkedListNode<T> StartIteration()
		{
			// A previous iteration is ended first, so its scheduled changes reach Current before
			// the new walk starts.
			StopIteration();

			State = IterateState.Current;
			_next = Current.First;
			return NextNode();
		}

		// Iterates the list and returns nodes. null means the iteration has ended
		public LinkedListNode<T> NextNode()
		{
			if (_next != null)
			{
				// Skip removed items.
				// Continue with the next one
				if (Removals.Contains(_next.Value))
				{
					_next = _next.Next;
					// Each skipped removed item adds one recursive call.
					return NextNode();
				}

				LinkedListNode<T> curr = _next;
				// _next moves on before returning, so the caller may remove curr without breaking
				// the walk.
				_next = _next.Next;
				return curr;
			}

			// Current has been iterated. Now go on to Additions.
			if (State == IterateState.Current)
			{
				State = IterateState.Additions;
				_next = Additions.First;
				return NextNode();
			}
			else
			{
				// Additions have also been iterated. Iteration done.
				StopIteration();
				return null;
			}
		}

		// Empties the list right away.
		public void Clear()
		{
			// StopIteration resets the state and _next. The pending lists it applies are then
			// emptied anyway.
			StopIteration();
			Current.Clear();
			Additions.Clear();
			Removals.Clear();
			_next = null;
		}

		// Stops the iteration, and applies all scheduled removals and additions
		public void StopIteration()
		{
			// Once State is Not and _next is null, a later NextNode only calls StopIteration again
			// and returns null.
			State = IterateState.Not;
			_next = null;

			// Apply scheduled removals
			for (int i = 0; i < Removals.Count; i++)
			{
				Current.Remove(Removals[i]);
			}
			Removals.Clear();

			// Apply scheduled additions
			for (LinkedListNode<T> node = Additions.First; node != null; node = node.Next)
			{
				// Additions were checked against Current when queued, so appending keeps the
				// values unique.
				Current.AddLast(node.Value);
			}
			Additions.Clear();
		}
	}
}
