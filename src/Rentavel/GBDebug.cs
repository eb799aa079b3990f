using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// Plain logging for the services wrappers.
	/// </summary>
	public static class GBDebug
	{
		public static void Log( string message )
		{
			Debug.Log( message );
		}

		public static void LogWarning( string message )
		{
			Debug.LogWarning( message );
		}
	}
}
