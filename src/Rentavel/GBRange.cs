/*
 * Serializable float interval with random draws from it; IsEmpty means both ends are exactly zero.
 */
using UnityEngine;

namespace Rentavel
{
	[System.Serializable]
	public struct GBRange
	{
		public float min;
		public float max;
		
		public GBRange( float minimum, float maximum ) { min = minimum; max = maximum; }
		public GBRange( float singleValue )			   { min = singleValue; max = singleValue; }
		
		public void Set( float minimum, float maximum ) { min = minimum; max = maximum; }
		
		public float Random() { return UnityEngine.Random.Range( min, max ); }
		/// <summary>
		/// The ends are truncated and the int overload excludes max, so (1.9, 5.7) draws from 1 to
		/// 4.
		/// </summary>
		public int RandomInt() { return UnityEngine.Random.Range( (int) min, (int) max ); }
		/// <summary>
		/// The sign flips when a separate draw from 0 to 100 exceeds 50.
		/// </summary>
		public float RandomNegate() { return Random() * ( UnityEngine.Random.Range(0.0f, 100.0f) > 50.0f ? -1.0f : 1.0f ) ;}
		public int RandomIntNegate() { return RandomInt() * ( UnityEngine.Random.Range(0.0f, 100.0f) > 50.0f ? -1 : 1 ) ;}
		
		public bool IsEmpty() { return ( min == 0.0f && max == 0.0f ); }
	}
}
