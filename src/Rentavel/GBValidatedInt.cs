using System;
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// An int kept in PlayerPrefs within [Min, Max]. Setting a value outside the range throws; the
	/// Clamp methods clamp instead.
	/// </summary>
	public class GBValidatedInt : GBValidatedPref
	{
		public int Default { get; private set; }
		public int Min { get; private set; }
		public int Max { get; private set; }

		public GBValidatedInt( string key, int defaultValue, int min, int max, GBValidatedPref parent = null ) : base( key, parent )
		{
			Default = defaultValue;
			Min = min;
			Max = max;
		}

		public int Value
		{
			get { return PlayerPrefs.GetInt( Key, Default ); }
			set
			{
				if( value < Min || value > Max )
				{
					throw new ArgumentOutOfRangeException( Key, value, "Outside [" + Min + ", " + Max + "]" );
				}
				PlayerPrefs.SetInt( Key, value );
			}
		}

		public void Add( int amount )
		{
			Value = checked( Value + amount );
		}

		public void AddClamp( int amount )
		{
			Value = (int)Math.Max( Min, Math.Min( Max, (long)Value + amount ) );
		}

		/// <summary>
		/// Keeps the larger of the stored value and the given one; true if the value rose.
		/// </summary>
		public bool SetMax( int value )
		{
			if( value > Value )
			{
				Value = value;
				return true;
			}
			return false;
		}

		public void SetMaxClamp( int value )
		{
			SetMax( Math.Min( value, Max ) );
		}

		public void SetMinClamp( int value )
		{
			int clamped = Math.Max( value, Min );
			if( clamped < Value )
			{
				Value = clamped;
			}
		}

		public override void SetToDefault()
		{
			Value = Default;
		}

		public override void Validate()
		{
			ValidateStoredInt( Min, Max );
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
