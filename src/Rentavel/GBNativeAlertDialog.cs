using System;
using UnityEngine;

namespace Rentavel
{
	public static class GBNativeAlertDialog
	{
		/// <summary>
		/// Shows an native alert dialog.  This is a preliminary method
		/// that wraps the existing Android native UI.  Better design and controls
		/// will be offered at a later time.
		/// </summary>
		/// <param name="title">Title.</param>
		/// <param name="message">Message.</param>
		public static void ShowAlert(string title, string message, string buttonText = "OK", Action callback = null)
		{
			// The game pauses while the alert is open; the earlier timeScale is restored when it
			// is dismissed.
			float time = Time.timeScale;
			Time.timeScale = 0;
			AndroidMessage dialog = AndroidMessage.Create(title, message, buttonText); 
			Action t_Completed = null;
			t_Completed = delegate() {
				Time.timeScale = time;
				// The handler removes itself so one dialog completion runs the callback only once.
				dialog.OnComplete -= t_Completed;
				if(callback != null)
				{
					callback();
				}
			};
			dialog.OnComplete += t_Completed;
		}
	}
}
