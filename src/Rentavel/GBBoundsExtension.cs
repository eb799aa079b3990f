using UnityEngine;

namespace Rentavel
{
	public static class GBBoundsExtension
	{
		/// <summary>
		/// Bounds of zero size, as GetBounds returns for an object with nothing to show.
		/// </summary>
		public static bool IsEmpty( this Bounds value )
		{
			return value.size == Vector3.zero;
		}

		/// <summary>
		/// The bounds made smaller by the size of other, about the same centre. For bounds that were
		/// resized to other, the extents are how far each edge moved in.
		/// </summary>
		public static Bounds Shrink( this Bounds value, Bounds other )
		{
			return new Bounds( value.center, value.size - other.size );
		}
	}
}
