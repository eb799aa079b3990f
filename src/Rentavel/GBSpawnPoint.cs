/*
 * Marks a position and rotation that SetTransform copies onto a spawned object. With
 * HideVisualsDuringPlayback set, Start hides the point's children and renderer.
 */
using Rentavel;
using UnityEngine;

namespace Rentavel {
	public class GBSpawnPoint : GBMonoBehaviour
	{
		public bool HideVisualsDuringPlayback = true;
		
		void Start() {
			if(HideVisualsDuringPlayback) {
				gameObject.SetActive(false, GBActiveScopeFlags.Children);
				if(renderer != null)
					renderer.enabled = false;
			}
		}
		
		public void SetTransform (GameObject obj, bool includeZ = false) 
		{
			// By default only x and y are copied, so the object keeps its own z. Rotation is
			// always copied.
			if(includeZ)
				obj.transform.SetPosition (transform.position, Space.World);
			else
				obj.transform.SetPositionXY (transform.position, Space.World);
			obj.transform.rotation = transform.rotation;
		}
	}
}
