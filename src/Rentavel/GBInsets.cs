/*
 * Serializable float margins for four sides with a readable ToString; the constructor takes them
 * in the order left, right, top, bottom.
 */
using System;
using Rentavel;
using UnityEngine;

namespace Rentavel
{
	[System.Serializable]
	public class GBInsets 
	{
		public float left;
		public float right;
		public float top;
		public float bottom;
		
		public GBInsets( float left, float right, float top, float bottom )
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}
		
		public override string ToString ()
		{
			return "(left=" + left + ", right=" + right + ", top=" + top + ", bottom=" + bottom + ")";
		}
	}
}
