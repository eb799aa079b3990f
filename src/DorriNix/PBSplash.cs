/*
 * Plays a splash animation where the player clicks or touches, reusing the object's children
 * round-robin as a pool. Input is ignored until EnableInput is set true. In the editor a Fire1
 * press uses the mouse position. On a device, every touch that begins this frame triggers its own
 * splash.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Rentavel;

namespace DorriNix
{
	public class PBSplash : GBMonoBehaviour
	{
		public string trigger = "Splash";
		
		public bool EnableInput { get; set; }
		
		private List<GameObject> _pool = new List<GameObject>();

		private int _index;

		void Awake ()
		{
			EnableInput = false;
			
			gameObject.ProcessChildren((GameObject child) =>
			{
				_pool.Add(child);
			}, false, false);
		}
		
		void OnEnable()
		{
			gameObject.ForceSetActive(true, GBActiveScopeFlags.Children, false);
		}
		
		void Update ()
		{
			if(EnableInput == false)
				return;

            if (Application.isEditor)
			{
				if(GBSingletonMonoBehaviour<GBInput>.Instance.GetButtonDown(GBInputTypes.Fire1, false))
				{
					Splash(Input.mousePosition);
				}
			}
			else
			{
                for (int index = 0; index < Input.touchCount; index ++)
				{
    	        	var touch = Input.GetTouch(index);
				
					if(touch.phase == TouchPhase.Began)
					{
						Splash(touch.position);
					}
				}
			}
		}
		
		/// <summary>
		/// The index advances before use, so with three children the splashes go 1, 2, 0, 1. The
		/// pool must hold at least one child. The screen point gets z 10 for ScreenToWorldPoint,
		/// then the child's own z is restored so only x and y move.
		/// </summary>
		private void Splash(Vector2 screenCoords)
		{	
			_index ++;
			
			if(_index >= _pool.Count)
			    _index = 0;
				
			var point = new Vector3(screenCoords.x, screenCoords.y, 10f);

			var go = _pool[_index];
			
			var zOfs = go.transform.position.z;

            var animator = go.GetComponentInChildren<Animator>();

			animator.SetTrigger(trigger);
			
            go.transform.position = Camera.main.ScreenToWorldPoint(point);
			
            var v = go.transform.position;
			v.z = zOfs;
			go.transform.position = v;
		}
		
        [System.Diagnostics.Conditional("UNITY_EDITOR")]
		void Reset()
		{
		    if(EnforceOnePerGameObject())
			    return;
		}
	}
}
