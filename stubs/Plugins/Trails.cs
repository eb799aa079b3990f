// Stand-in for the PigeonCoopToolkit trail renderers: components that keep whether they emit and
// their trail settings. Nothing is drawn.
using System;
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	[Serializable]
	public class TrailRendererData
	{
		public float Lifetime = 1f;
	}

	public class TrailRenderer_Base : MonoBehaviour
	{
		public bool Emit = true;
		public TrailRendererData TrailData = new TrailRendererData();

		public void ClearSystem(bool emitState) { Emit = emitState; }
	}

	public class Trail : TrailRenderer_Base { }
}
