/*
 * Groups child prefs under one key prefix and applies SetToDefault and Validate to each child in
 * the order added. When a child's Validate throws, the exception is logged, that child is reset to
 * its default, and the remaining children are still validated. Save flushes all PlayerPrefs, not
 * only this group's.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Rentavel;

namespace Rentavel
{
	/// <summary>
	/// GBPrefs collects together singleton GBValidatedPrefs.
	/// Calling SetToDefault and Validate on it will perform the operation recursively.
	/// </summary>
	public class GBPrefs : GBValidatedPref
	{
		List< GBValidatedPref > Singles = new List< GBValidatedPref >();

		public GBPrefs( string keyPrefix, GBValidatedPref parent = null ) : base ( keyPrefix, parent ) {}

		public void Save()
		{
			PlayerPrefs.Save();
		}

		public void AddChild( GBValidatedPref pref )
		{
			AddSingle( pref );
		}

		protected void AddSingle( GBValidatedPref pref )
		{
			// Keys must be unique within one group; a repeated key throws and the pref is not
			// added.
			for( int i=0; i < Singles.Count; i++ ) {
				if( Singles[i].Key == pref.Key ) {
					throw new Exception("Pref with key=" + pref.Key +" already exists in parent="+Key);
				}
			}
			Singles.Add( pref );
		}	

		protected void AddSingles( params GBValidatedPref[] prefs )
		{
			for( int i=0; i < prefs.Length; i++ ) {
				AddSingle( prefs[i] );
			}
		}

		public override void SetToDefault()
		{
			for( int i=0; i < Singles.Count; i++ ) {
				Singles[i].SetToDefault();
			}
		}

		public override void Validate()
		{
			for( int i=0; i < Singles.Count; i++ )
			{
				ValidateSingle( Singles[i] );
			}
		}

		bool ValidateSingle( GBValidatedPref pref )
		{
			Boolean success = true;
			
			try {
				pref.Validate();
				
			} catch( Exception e ) {
				success = false;
				GB.LogException( e, GB.LogType.ALL );
				pref.SetToDefault();
			}
			
			return success;
		}
	}
}
