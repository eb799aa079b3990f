/*
 * The same in-place shuffle and random pick for any IList, plus removing the last element and
 * appending every element onto another list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rentavel
{
	public static class GBListExtension
	{
		
		public static IList<T> Shuffle<T>( this IList<T> list )
		{
			int n = list.Count;
			while (--n > 0) 
			{
				int k = UnityEngine.Random.Range (0, n + 1);
				T temp = list [k];
				list [k] = list [n];
				list [n] = temp;
			}
			return list;
		}
		
		
		public static T GetRandom<T>( this IList<T> value )
		{
			return value[ UnityEngine.Random.Range (0, value.Count) ];
		}

		
		public static T PopLast<T>( this IList<T> value )
		{
			// The item is read before RemoveAt so it can still be returned.
			T lastItem = value[ value.Count -1 ];
			value.RemoveAt( value.Count -1 );
			return lastItem;
		}
		
		public static void CopyTo<T>( this IList<T> value, IList<T> dest )
		{
			for (int i = 0; i < value.Count; ++i)
			{
				// Items go after whatever dest already holds; dest is not cleared first.
				dest.Add( value[i] );
			}
		}
		
	}
}
