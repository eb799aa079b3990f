/*
 * Samples the three Fire buttons once per frame into flags that callers can check and clear.
 * Update first clears every flag and then sets each flag whose Unity input query is true, so a
 * flag lasts until the next Update unless a caller consumes it earlier. With consume left true,
 * the first caller in a frame sees true and later callers see false.
 */
using System;
using UnityEngine;

namespace Rentavel
{
	public class GBInput : GBSingletonMonoBehaviour< GBInput >, IGBAutoCreateSingleton
	{
		private const String FIRE_1 = "Fire1";
		private const String FIRE_2 = "Fire2";
		private const String FIRE_3 = "Fire3";
		
		private bool[] ButtonPressed;
		private bool[] ButtonHeldDown;
		private bool[] ButtonReleased;

		private void Awake()
		{
			// There is one slot per GBInputTypes name, and indexing by (int)type needs each value
			// to be below that count.
			ButtonPressed = new bool[ Enum.GetNames(typeof(GBInputTypes)).Length ];
			ButtonHeldDown = new bool[ ButtonPressed.Length ];
			ButtonReleased = new bool[ ButtonPressed.Length ];
		}
		
		public bool GetButtonDown( GBInputTypes type, bool consume = true )
		{
			bool result = ButtonPressed[ (int) type ];
			if( consume ) {
				ConsumeButtonPressed( type );
			}
			return result;
		}
		
		/// <summary>
		/// This also consumes by default, so only one caller per frame sees a held button unless
		/// the others pass consume as false.
		/// </summary>
		public bool GetButton( GBInputTypes type, bool consume = true )
		{
			bool result = ButtonHeldDown[ (int) type ];
			if( consume ) {
				ConsumeButtonDown( type );
			}
			return result;
		}
		
		public bool GetButtonUp( GBInputTypes type, bool consume = true )
		{
			bool result = ButtonReleased[ (int) type ];
			if( consume ) {
				ConsumeButtonUp( type );
			}
			return result;
		}

		public void ConsumeButtonPressed( GBInputTypes type ) { ButtonPressed[ (int) type ] = false; }	
		public void ConsumeButtonDown( GBInputTypes type ) { ButtonHeldDown[ (int) type ] = false; }		
		public void ConsumeButtonUp( GBInputTypes type ) { ButtonReleased[ (int) type ] = false; }

		/// <summary>
		/// Clearing before sampling means a consumed flag stays false only for the rest of the
		/// frame.
		/// </summary>
		void Update ()
		{	
			for( int i=0; i < ButtonPressed.Length; i++ ) {
				ButtonPressed[ i ] = false;
			}

			for( int i=0; i < ButtonHeldDown.Length; i++ ) {
				ButtonHeldDown[ i ] = false;
			}

			for( int i=0; i < ButtonReleased.Length; i++ ) {
				ButtonReleased[ i ] = false;
			}

			if( Input.GetButtonDown( FIRE_1 ) )    { ButtonPressed[ (int) GBInputTypes.Fire1 ] = true; }
			if( Input.GetButtonDown( FIRE_2 ) )    { ButtonPressed[ (int) GBInputTypes.Fire2 ] = true; }
			if( Input.GetButtonDown( FIRE_3 ) )    { ButtonPressed[ (int) GBInputTypes.Fire3 ] = true; }
			
			if( Input.GetButton( FIRE_1 ) )    { ButtonHeldDown[ (int) GBInputTypes.Fire1 ] = true; }
			if( Input.GetButton( FIRE_2 ) )    { ButtonHeldDown[ (int) GBInputTypes.Fire2 ] = true; }
			if( Input.GetButton( FIRE_3 ) )    { ButtonHeldDown[ (int) GBInputTypes.Fire3 ] = true; }
			
			if( Input.GetButtonUp( FIRE_1 ) )    { ButtonReleased[ (int) GBInputTypes.Fire1 ] = true; }
			if( Input.GetButtonUp( FIRE_2 ) )    { ButtonReleased[ (int) GBInputTypes.Fire2 ] = true; }
			if( Input.GetButtonUp( FIRE_3 ) )    { ButtonReleased[ (int) GBInputTypes.Fire3 ] = true; }
		}		

		public string SingletonName() { return "_GBInput"; }
		public HideFlags SingletonHideFlags() { return HideFlags.None; }
		public bool DontDestroyOnLoad() { return true; }
	}
}
