/*
 * Three input names, Fire1 to Fire3, valued 0 to 2.
 */
#region Namespaces
using UnityEngine;
#endregion



namespace Rentavel
{
	public enum GBInputTypes {
		Fire1, Fire2, Fire3
	};
}
