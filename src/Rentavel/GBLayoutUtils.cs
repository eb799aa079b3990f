using UnityEngine;
using System;

namespace Rentavel
{
	/// <summary>
	/// Executes all GBLayout components on a GameObject.
	/// </summary>
	public static class GBLayoutUtils
	{
		/// <summary>
		/// Call Layout() on all the GBLayout components on the GameObject or those within its children
		/// </summary>
		/// <param name="gameObject">The game object on which to operate</param>
		/// <param name="includeChildren">Whether to include children in the search</param>
		public static void RunLayouts( GameObject gameObject, Boolean includeChildren = true )
		{
			// Platform containers lay out before GBLayout components, so layouts see the
			// containers' final arrangement.
			GBPlatformSpecificContainer[] containers;
			
			if( includeChildren ) {
				// true includes inactive objects, so hidden children are laid out as well.
				containers = gameObject.GetComponentsInChildren< GBPlatformSpecificContainer >(true);
			} else {
				containers = gameObject.GetComponents< GBPlatformSpecificContainer >();
			}
			
			for( int i=0; i < containers.Length; i++ ) {
				containers[i].Layout();
			}
			
			GBLayout[] layouts;
			
			if( includeChildren ) {
				layouts = gameObject.GetComponentsInChildren< GBLayout >(true);
			} else {
				layouts = gameObject.GetComponents< GBLayout >();
			}
			
			for( int i=0; i < layouts.Length; i++ ) {
				layouts[i].Layout();
			}
		}
	}
}
