/*
 * Defines the base contract for spawn point sources: Count, reset, next point and skipping. Random
 * and Reverse are serialized through private fields so they can be set in the inspector.
 */
using UnityEngine;
using System;

namespace Rentavel {
	public abstract class GBSpawnPointPool : GBMonoBehaviour
	{		
		public abstract int Count  { get; }
		
		[SerializeField]
		private bool _Random = false;
		
		[SerializeField]
		private bool _Reverse = false;
		
		public bool Random {
			get {
				return _Random;	
			}
			set {
				_Random = value;
			}
		}
		
		public bool Reverse {
			get {
				return _Reverse;	
			}
			set {
				_Reverse = value;
			}
		}
		
		public abstract void ResetPool();
		public abstract GBSpawnPoint GetNextPoint();
		public abstract void SkipPoints(int count);
	}
}
