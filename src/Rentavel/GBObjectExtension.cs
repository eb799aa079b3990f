/*
 * Reports whether a boxed value is one of the eleven built-in numeric types; null, bool, char and
 * strings count as non-numbers.
 */
using System;
using UnityEngine;


namespace Rentavel
{
	public static class GBObjectExtension
	{
		public static bool IsNumber( this object value )
		{
			if (null == value) 
			{
				return false;
			}

			if ( value is SByte || value is Byte ||
			    value is Int16 || value is UInt16 ||
			    value is Int32 || value is UInt32 ||
			    value is Int64 || value is UInt64 || 
			    value is Single || value is Double || value is Decimal 
			    )
			{
				return true;
			}

			return false;
		}
		
	}

}
