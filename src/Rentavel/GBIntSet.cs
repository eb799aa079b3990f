using System.Collections.Generic;
using System;

namespace Rentavel
{
	/// <summary>
	/// Use this with a random number generator to give you a random number only once with
	/// every number in range to be given.
	/// </summary>
	public class GBIntSet
	{
		/// <summary>
		/// Shared with the caller's array, not copied, so later changes to it show up in the next
		/// refill.
		/// </summary>
		int[] Values;
		
		List<int> Pool = new List<int>();
		
		public GBIntSet( params int[] values ) 
		{ 
			Values = values;
		}
		
		public int Random()
		{
			// Refills and reshuffles only once the pool is empty, so each value comes out once per
			// round.
			if( Pool.Count == 0 ) {
				Pool.AddRange(Values);
				Pool.Shuffle();
			}
			
			// With no values the pool stays empty after the refill, and the pop fails.
			return Pool.PopLast();
		}
	}
}
