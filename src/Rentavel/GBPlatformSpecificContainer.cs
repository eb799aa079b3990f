/*
 * On Awake keeps only the Google object: every other assigned platform object is destroyed and the
 * Google one is activated. If the Google slot is empty, every assigned object is destroyed, and
 * DisableOnMissing then deactivates this game object.
 */
using UnityEngine;

namespace Rentavel {
public class GBPlatformSpecificContainer : GBMonoBehaviour
{
	public GameObject iOS;
	public GameObject Google;
	public GameObject Amazon;
	public GameObject Other;
	public bool DisableOnMissing = false;
	
	private void Awake() 
	{
		Layout();
	}
	
	public void Layout() 
	{
		GameObject[] goArray = {iOS, Amazon, Google, Other};
		GameObject preferred = Google;
		
		for( int n=0; n<goArray.Length; n++ )
		{
			if( goArray[n] != null && preferred != goArray[n] ) {  Destroy( goArray[n] ); }
		}
		
		if( preferred != null ) 
		{
			preferred.SetActive( true );
		}
		
		if( preferred == null && DisableOnMissing ) 
		{
			gameObject.SetActive( false );
		}
	}
} 
} // namespace
