/*
 * Array helpers that shuffle an array in place, pick a random element with Unity's Random and test
 * membership by default equality.
 */
using System;
using System.Collections.Generic;

namespace Rentavel
{
	public static class GBArrayExtension
	{
		
		public static T[] Shuffle<T>(this T[] list)
		{
			int n = list.Length;
			while (--n > 0) 
			{
				// Integer Range excludes its max, so k lies in 0..n and an element may stay where
				// it is.
				int k = UnityEngine.Random.Range (0, n + 1);
				T temp = list [k];
				list [k] = list [n];
				list [n] = temp;
			}
			return list;
		}
		
		public static T GetRandom<T>( this T[] value )
		{
			return value[ UnityEngine.Random.Range(0, value.Length)];
		}
		
		public static bool Contains<T>( this T[] value, T item )
		{
			for (int i = 0; i < value.Length; ++i)
			{
				if (EqualityComparer<T>.Default.Equals( value[i], item )) 
				{
					return true;
				}
			}
			return false;
		}

	}
}
