using System;
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// A value kept in PlayerPrefs under a key made of its parents' prefixes and its own, e.g.
	/// "PB-" + "Globals-" + "Music". Made with a GBPrefs parent, it joins that parent's children,
	/// so validating or resetting the parent reaches it.
	/// </summary>
	public abstract class GBValidatedPref
	{
		private string _keyPrefix;

		public GBValidatedPref Parent { get; private set; }

		public string Key
		{
			get { return ( Parent != null ? Parent.Key : string.Empty ) + _keyPrefix; }
		}

		public GBValidatedPref( string keyPrefix, GBValidatedPref parent = null )
		{
			_keyPrefix = keyPrefix;
			if( parent != null )
			{
				AddParent( parent );
			}
		}

		/// <summary>
		/// For a pref made before its parent, such as an achievement's count.
		/// </summary>
		public void AddParent( GBValidatedPref parent )
		{
			Parent = parent;
			GBPrefs prefs = parent as GBPrefs;
			if( prefs != null )
			{
				prefs.AddChild( this );
			}
		}

		public abstract void SetToDefault();

		/// <summary>
		/// Throws if the stored value is not a valid one; a missing value is set to the default.
		/// </summary>
		public abstract void Validate();

		/// <summary>
		/// Validate for a value stored as an int: a missing value is set to the default, and one
		/// outside [min, max] throws.
		/// </summary>
		protected void ValidateStoredInt( int min, int max )
		{
			if( !PlayerPrefs.HasKey( Key ) )
			{
				SetToDefault();
				return;
			}
			int stored = PlayerPrefs.GetInt( Key, min );
			if( stored < min || stored > max )
			{
				throw new ArgumentOutOfRangeException( Key, stored, "Stored value outside [" + min + ", " + max + "]" );
			}
		}
	}
}
