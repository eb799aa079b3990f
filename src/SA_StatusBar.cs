/*
 * Shows one message in title and shadow texts kept identical.
 */
using UnityEngine;

public class SA_StatusBar : MonoBehaviour {

	public TextMesh title;
	public TextMesh shadow;
	
	public void SetText(string text) {
		
		title.text = text;
		shadow.text = text;
	}
	
		
	/// <summary>
	/// Finds the first SA_StatusBar on every access; with none present, get returns empty and set
	/// does nothing.
	/// </summary>
	public static string text {
		get {
			SA_StatusBar bar = GameObject.FindObjectOfType<SA_StatusBar>();
			if(bar == null) {
				return string.Empty;
			}
						
			return bar.title.text;
		}
		
		set {
			SA_StatusBar bar = GameObject.FindObjectOfType<SA_StatusBar>();
			if(bar == null) {
				return;
			}
						
			bar.SetText(value);
		}
	}



}
