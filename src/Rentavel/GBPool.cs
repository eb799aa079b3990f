using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace Rentavel {
	/// <summary>
	/// Object pool built from the component's children; items are handed out in order or shuffled,
	/// and when empty can grow by cloning, return null, throw, or recycle the oldest checked-out
	/// item.
	/// </summary>
	public class GBPool<T> : GBMonoBehaviour where T : GBMonoBehaviour, IGBPooledItem {
		public int MinCapacity = 0;
		public bool Random = false;
		public GBPoolEmptyAction EmptyAction;
		private int NextIdx = 0;
		private bool didInit = false;
		
		private List<T> Source = new List<T>();
		private List<T> Pool = new List<T>();
		
		// Pool capacity settings. 
		public bool EnforceLimits = true;
		public int MaxCapacity = 1000;
		/// <summary>
		/// Checked-out items in checkout order; the first node is the oldest and is reused first by
		/// Recycle.
		/// </summary>
		private LinkedList<T> RecyclePool = new LinkedList<T>();

		public int PoolCount { 
			get { 
				// Items not yet handed out in the current pass; never negative.
				int lim = Pool.Count - NextIdx;
				return lim <= 0 ? 0 : lim; 
			} 
		}

		public int SourceCount {
			get {
				return Source.Count;
			}
		}
		
		void Start () 
		{
			// Bring any children spawns into a more prefab-like design.
			TryInit ();

			// Clones the first source item until MinCapacity is reached; needs at least one child
			// item to copy.
			while (EnforceLimits && Source.Count < MinCapacity)
				AddClone ();
		}
		
		void TryInit () 
		{
			if (!didInit) {
				didInit = true;
				// Scene children are souces to the true spawning pool to preserve
				// the inactive initial spawn logic for clones.
				this.gameObject.ProcessChildComponents<T> (delegate(T p) {
					AddToSource (p);
				});
				ResetPool ();
			}
		}
		
		// Ensure that manual or automatically generated item states are
		// correct
		void AddToSource (T obj) 
		{
			if (!obj.gameObject.activeSelf) {
				// Toggling an inactive item on and off lets it run its activation setup once while
				// it stays pooled.
				obj.gameObject.SetActive (true);
				obj.gameObject.SetActive (false);
			}
			Source.Add (obj);
		}
		
		void TryAddClone () 
		{
			// Growth only happens while EnforceLimits is on and below MaxCapacity; otherwise the
			// empty action applies.
			if (EnforceLimits && Source.Count < MaxCapacity)
				AddClone ();
		}
		
		void AddClone () 
		{
			// Always clones Source[0] with its local placement and parent, so clones look like the
			// first child.
			T clone = (T)Instantiate (Source [0], Source [0].transform.localPosition, Source [0].transform.localRotation);
			clone.gameObject.transform.parent = Source [0].transform.parent;
			AddToSource (clone);
			// Added straight into Pool so it can be handed out in this checkout.
			Pool.Add (clone);
		}
		
		public void ResetPool () 
		{
			foreach (T obj in Source) {
				// Forces every item back to pooled state, which also clears the recycle list.
				obj.ReturnToPool ();
			}
			RecyclePool.Clear ();
			RefillPool ();
		}
		
		void RefillPool () 
		{
			Pool.Clear ();
			
			foreach (var obj in Source) {
				// Only items currently pooled join the new pass; checked-out items stay out.
				if (obj.IsPooled ()) {
					Pool.Add (obj);
				}
			}
			
			if (Random) {
				Pool.Shuffle<T> ();
			}
			
			NextIdx = 0;
			
			// Remove any cycled items that have returned
			var curr = RecyclePool.First;
			while (curr != null) {
				var next = curr.Next;
				if (curr.Value.IsPooled ()) {
					RecyclePool.Remove (curr);
				}
				curr = next;
			}
		}
		
		public T CheckoutPooledItem () 
		{
			TryInit ();
			
			// Attempt to refresh, clone, and check out more item if less
			// than the minimum
			
			if (PoolCount == 0) { 
				RefillPool ();
			}
			
			if (PoolCount == 0) { 
				TryAddClone (); 
			}
			
			// None of refill, clone or recycle produced an item; Error throws, any other
			// non-Recycle action returns null.
			if (PoolCount == 0 && EmptyAction != GBPoolEmptyAction.Recycle) {
				if (EmptyAction == GBPoolEmptyAction.Error) {
					throw new Exception ("Empty Pool=" + gameObject.DeepName ());
				}
				return null;
			}
			
			T rtn;
			if (PoolCount > 0) {
				rtn = Pool [NextIdx++];
				rtn.CheckoutFromPool ();
			} else {
				// Recycle reuses the oldest checked-out item; ReturnToPool resets it before it is
				// checked out again.
				rtn = RecyclePool.First.Value;
				rtn.ReturnToPool ();
				rtn.CheckoutFromPool ();
				RecyclePool.RemoveFirst ();
			}
			// Every handed-out item goes to the back, keeping the list ordered oldest first.
			RecyclePool.AddLast (rtn);
			
			return rtn;
		}
	}
}
