using System;
using System.Collections.Generic;

namespace Rentavel
{
	public static class GBDictionaryExtension
	{
		/// <summary>
		/// Returns defaultValue when the dictionary is null, the key is absent or the stored value
		/// is null. A present value of another type still throws InvalidCastException from the
		/// cast.
		/// </summary>
		public static T Get<T>( this IDictionary<string,object> dict, string key, T defaultValue)
		{
			if (null == dict)
			{
				return defaultValue;
			}

			object value;
			if (dict.TryGetValue(key, out value))
			{
				return (null == value) ? defaultValue : (T)value;
			}

			return defaultValue;
		}


		/// <summary>
		/// Unlike the overload with a default, a missing key throws GBInvalidKeyException. A null
		/// dictionary or a null stored value yields default(T).
		/// </summary>
		public static T Get<T>( this IDictionary<string,object> dict, string key )
		{
			if (null == dict)
			{
				return default(T);
			}

			object value;
			if (dict.TryGetValue(key, out value))
			{
				return (null == value) ? default(T) : (T)value;
			}
			throw new GBInvalidKeyException(key);
		}

		/// <summary>
		/// A key that is present always wins, even if its stored value is null or default.
		/// </summary>
		public static TValue Get<TKey,TValue> ( this IDictionary<TKey,TValue> dict, TKey key, TValue defaultValue)
		{
			if (null == dict)
			{
				return defaultValue;
			}

			TValue value;
			if (dict.TryGetValue(key, out value))
			{
				return value;
			}

			return defaultValue;
		}

		/// <summary>
		/// A null dictionary quietly gives default(TValue), but a missing key on a real dictionary
		/// throws.
		/// </summary>
		public static TValue Get<TKey,TValue> ( this IDictionary<TKey,TValue> dict, TKey key)
		{
			if (null == dict)
			{
				return default(TValue);
			}

			TValue value;
			if (dict.TryGetValue(key, out value))
			{
				return value;
			}
			throw new GBInvalidKeyException("Null value for key=" + key);		
		}


		/// <summary>
		/// Gets the value for key as a float.
		/// </summary>
		/// <returns>The float value or the defaultValue if the key is invalid or the values is not the requested type.</returns>
		public static float GetFloat<TKey,TValue> ( this IDictionary<TKey,TValue> dict, TKey key, float defaultValue)
		{
			if (null == dict)
			{
				return defaultValue;
			}

			TValue value;

			// Only boxed primitive numeric types pass IsNumber, so a numeric string such as "3"
			// falls back to defaultValue instead of being parsed.
			if (dict.TryGetValue(key, out value) && value.IsNumber())
			{
				// Convert.ToSingle on a double or decimal can lose precision, and it rounds to the
				// nearest float.
				return Convert.ToSingle(value);
			}

			return defaultValue;
		}


		/// <summary>
		/// Gets the value for key as a float
		/// </summary>
		/// <returns>The float value.</returns>
		/// <param name="dict">Dict.</param>
		/// <param name="key">Key.</param>
		/// <typeparam name="TKey">The 1st type parameter.</typeparam>
		/// <typeparam name="TValue">The 2nd type parameter.</typeparam>
		public static float GetFloat<TKey,TValue> ( this IDictionary<TKey,TValue> dict, TKey key)
		{
			if (null == dict)
			{
				return 0f;
			}

			TValue value;

			// A missing key and a non-numeric value raise different exception types, so callers
			// can tell the two apart.
			if (dict.TryGetValue(key, out value))
			{
				if (value.IsNumber())
				{
					return Convert.ToSingle(value);
				}
				throw new GBUnexpectedTypeException("object is not a number type");
			}
			throw new GBInvalidKeyException("Null value for key=" + key);
		}



		/// <summary>
		/// Gets the value for key as an int
		/// </summary>
		/// <returns>The int value or the defaultValue if the key is invalid or the values is not the requested type.</returns>
		/// <param name="dict">Dict.</param>
		/// <param name="key">Key.</param>
		/// <param name="defaultValue">Default value.</param>
		/// <typeparam name="TKey">The 1st type parameter.</typeparam>
		/// <typeparam name="TValue">The 2nd type parameter.</typeparam>
		public static int GetInt<TKey,TValue> ( this IDictionary<TKey,TValue> dict, TKey key, int defaultValue)
		{
			if (null == dict)
			{
				return defaultValue;
			}

			TValue value;

			if (dict.TryGetValue(key, out value) && value.IsNumber())
			{
				// Convert.ToInt32 rounds halves to even, so 2.5 gives 2 and 3.5 gives 4. Values
				// outside the int range throw OverflowException rather than returning
				// defaultValue.
				return Convert.ToInt32(value);
			}

			return defaultValue;
		}


		/// <summary>
		/// Gets the value for key as an int
		/// </summary>
		/// <returns>The int value.</returns>
		/// <param name="dict">Dict.</param>
		/// <param name="key">Key.</param>
		/// <typeparam name="TKey">The 1st type parameter.</typeparam>
		/// <typeparam name="TValue">The 2nd type parameter.</typeparam>
		public static int GetInt<TKey,TValue> ( this IDictionary<TKey,TValue> dict, TKey key)
		{
			if (null == dict)
			{
				return 0;
			}

			TValue value;

			if (dict.TryGetValue(key, out value))
			{
				if (value.IsNumber())
				{
					return Convert.ToInt32(value);
				}
				throw new GBUnexpectedTypeException("object is not a number type");
			}
			throw new GBInvalidKeyException("Null value for key=" + key);
		}

	}
}
