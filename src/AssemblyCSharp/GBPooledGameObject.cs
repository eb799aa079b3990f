/*
 * Declares a class with no members beyond a parameterless constructor.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class GBPooledGameObject
	{
		public GBPooledGameObject ()
		{
		}
	}
}
