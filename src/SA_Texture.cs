/*
 * Gives this renderer its own material copy in Awake, so a texture set through the property
 * changes only this object.
 */
using UnityEngine;

public class SA_Texture : MonoBehaviour {

	public Texture texture {
		get {
			return GetComponent<Renderer>().material.mainTexture;
		}
		
		set {
			GetComponent<Renderer>().material.mainTexture = value;
		}
	}
	
	void Awake() {		
		GetComponent<Renderer>().material = new Material(GetComponent<Renderer>().material);
	}
	
	
}
