using System;
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// Platform checks read Application.platform at run time, so they report the running player,
	/// not the build target selected in the editor.
	/// </summary>
	public static class GBDeviceUtils
	{
		public enum iOSDeviceType
		{
			iPad,
			iPhone,
			iPod,
			unknown
		}
		
		public enum iOSScreenType
		{
			iPhone,
			iPhone_Retina,
			iPad,
			iPad_Retina,
			unknown
		}

		/// <summary>
		/// True when run on a mobile platform
		/// </summary>
		public static Boolean IsMobile()
		{			
			// The trailing false only closes the chain of ORs; any other platform, editor
			// included, counts as not mobile.
			return UnityEngine.Application.platform == RuntimePlatform.Android ||
				   UnityEngine.Application.platform == RuntimePlatform.BlackBerryPlayer ||
				   UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer ||
				   UnityEngine.Application.platform == RuntimePlatform.WP8Player ||
				   false;
		}
		
		/// <summary>
		/// Returns true if the build is currently targeting iOS
		/// </summary>
		public static Boolean Is_iOS()
		{
			return UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer;
		}

		/// <summary>
		/// Cannot be used in Unity4+
		/// </summary>
		public static iOSDeviceType Get_iOSDeviceType()
		{
			// Always throws, whatever the platform, so callers must not depend on a device type
			// being returned.
			throw new System.Exception("Invalid Runtime - Expected iOS");
		}

		public static iOSScreenType Get_iOSScreenType() {
			throw new System.Exception("Invalid Runtime - Expected iOS");
		}

		/// <summary>
		/// Always false; no screen density is inspected.
		/// </summary>
		public static Boolean Is_Retina()
		{			
			return false;
		}
	}
}
