using UnityEngine;


namespace Rentavel
{
	// GBTime is a thin wrapper over the Unity Time class.
	// It provides the following additional functionality:
	//	(1) It provides 'real time' stepping, ie, it can step over time scales as
	//		if Time.timeScale is 1.0f.
	// The use case is to provide a time-step service for YieldInstructions that are 'real time'.
	// As per Unity's dox, existing YieldInstructions like WaitForSeconds() will block timeScale.
	public sealed class GBTime : GBSingletonMonoBehaviour<GBTime>, IGBAutoCreateSingleton
	{
		private float _previousRealTime;
		
		private float _deltaTimeReal;
		
		public float DeltaTimeReal
		{
			get
			{
				return _deltaTimeReal;
			}
			// A value set here holds until the next Update overwrites it.
			set
			{
				_deltaTimeReal = value;
			}
		}
		
		// If real is true, it returns the real world delta time,
		// otherwise the value in Unity's Time class.
		public float DeltaTime(bool real)
		{
			return real ? DeltaTimeReal : Time.deltaTime;
		}
		
		private void OnEnable()
		{
			// Resetting on enable keeps the first Update after re-enabling from counting the time
			// spent disabled.
			_previousRealTime = Time.realtimeSinceStartup;
		}

		private void Update()
		{
			float currRealTime = Time.realtimeSinceStartup;
			// Not affected by Time.timeScale; with timeScale 0 at 60 fps this is still about
			// 0.0167. It stays 0 until the first Update.
			DeltaTimeReal = currRealTime - _previousRealTime;
			_previousRealTime = currRealTime;
		}

		#region Singleton stuff
		public string SingletonName()
		{
			return "_Time";
		}
		
		public HideFlags SingletonHideFlags()
		{
			return HideFlags.None;
		}
		
		// The instance persists across scene loads.
		public bool DontDestroyOnLoad()
		{
			// The singleton survives scene loads, so real time keeps advancing across them.
			return true;
		}
		#endregion Singleton stuff
	}
}
