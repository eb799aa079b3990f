/*
 * Stores a bool under Key in PlayerPrefs as the int 1 or 0, and reads Default while nothing is
 * stored. Validate accepts only 0 or 1, and writes Default when the key is missing.
 */
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// A bool kept in PlayerPrefs as 0 or 1.
	/// </summary>
	public class GBValidatedBool : GBValidatedPref
	{
		public bool Default { get; private set; }

		public GBValidatedBool( string key, bool defaultValue, GBValidatedPref parent = null ) : base( key, parent )
		{
			Default = defaultValue;
		}

		public bool Value
		{
			// Any non-zero stored int reads as true.
			get { return PlayerPrefs.GetInt( Key, Default ? 1 : 0 ) != 0; }
			set { PlayerPrefs.SetInt( Key, value ? 1 : 0 ); }
		}

		public static implicit operator bool( GBValidatedBool pref )
		{
			return pref.Value;
		}

		public override void SetToDefault()
		{
			Value = Default;
		}

		public override void Validate()
		{
			ValidateStoredInt( 0, 1 );
		}
	}
}
