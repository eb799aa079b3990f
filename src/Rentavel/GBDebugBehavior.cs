using UnityEngine;
using System;

namespace Rentavel
{
	/// <summary>
	/// Attach to a GameObject that should only exist in debug builds
	/// </summary>
	public class GBDebugBehavior : MonoBehaviour
	{
		public GBDebugBehavior() {}
		
		void Awake()
		{
			// Remove debug objects in final build to make it safe to register Update loops
			if (!Debug.isDebugBuild) UnityEngine.Object.Destroy(gameObject);
		}
	}
}
