using UnityEngine;

namespace Rentavel
{
	public static class GBNativeActivityIndicator
	{
		/// <summary>
		/// Shows a native activity indicator
		/// </summary>
		public static void ShowActivityIndicator(string message = null, bool stopUnityTime = true)
		{
			if(message == null) message = string.Empty;

			// The current scale is captured, even if stopUnityTime is false, so Hide restores
			// what was in place at the first Show; a second Show keeps it.
			if(null == _indicatorInstance) _revertTimeScale = Time.timeScale;
			if(stopUnityTime)
			{
				Time.timeScale = 0.0f;
			}
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
			Handheld.StartActivityIndicator();
			// A marker that the indicator is showing; Hide does nothing while it is null.
			_indicatorInstance = new object();
		}
		/// <summary>
		/// Hides the native activity indicator
		/// </summary>
		public static void HideActivityIndicator ()
		{
			// We should only set this if we actually showed it
			if(null != _indicatorInstance)
			{
				Time.timeScale = _revertTimeScale;
				Handheld.StopActivityIndicator();

				// Remove the reference so we stop blocking
				_indicatorInstance = null;
			}
		}

		private static object _indicatorInstance;
		private static float _revertTimeScale;
	}
}
