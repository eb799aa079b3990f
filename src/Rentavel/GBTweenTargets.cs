using System;
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// The objects a tween component or group moves, optionally in a random order.
	/// </summary>
	[Serializable]
	public class GBTweenTargets
	{
		public GameObject[] objects = new GameObject[0];
		/// <summary>
		/// When set, the order (and so each target's offset index) is shuffled before use.
		/// </summary>
		public bool shuffle;

		public GBTweenTargets() {}

		public int Length { get { return objects.Length; } }

		public GameObject this[ int index ] { get { return objects[ index ]; } }

		public void ShuffleIfNeeded()
		{
			if( shuffle )
			{
				objects.Shuffle();
			}
		}
	}
}
