/*
 * Scrolls a stack of sprites downward at speed units per second and recycles them: whichever end
 * sprite has left the camera is moved to the opposite end, and the list, kept bottom first and top
 * last, is rotated to match.
 */
using UnityEngine;
using System.Collections.Generic;
using Rentavel;

public class GBParalaxPlane : MonoBehaviour 
{
	public List<GameObject> sprites;
	public float speed;
		
	void Start () 
	{
	}
	
	void Update () 
	{
		transform.Translate( 0, -Time.deltaTime * speed, 0);
		
		GameObject top = sprites[sprites.Count-1];
		GameObject bottom = sprites[0];
				
		if( !top.IsVisibleInCamera() )
		{
			float h = bottom.GetBoundsIncludingChildren().size.y;
			Vector3 b = bottom.transform.position;
			Vector3 t = top.transform.position;
			// Puts top at bottom's y minus bottom's height; e.g. with bottom at y 0 and height 10,
			// and top at y 20, top moves by 0-20-10 = -30 to y -10.
			top.transform.Translate( 0, b.y-t.y-h, 0, Space.World );
			
			sprites.RemoveAt(sprites.Count-1);
			sprites.Insert(0,top);
		}
		else if( !bottom.IsVisibleInCamera() )
		{
			float h = top.GetBoundsIncludingChildren().size.y;
			Vector3 t = top.transform.position;
			Vector3 b = bottom.transform.position;
			bottom.transform.Translate( 0, t.y-b.y+h, 0, Space.World );
			
			sprites.RemoveAt(0);
			sprites.Add(bottom);
		}
	}
}
