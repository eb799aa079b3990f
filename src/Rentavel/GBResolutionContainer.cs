/*
 * Component limited to one per game object: its editor Reset applies EnforceOnePerGameObject, and
 * the private constructor leaves creation to Unity.
 */
using UnityEngine;

namespace Rentavel {
public class GBResolutionContainer : GBMonoBehaviour
{
	private GBResolutionContainer() {}
	
	private void Reset()
	{
		if( EnforceOnePerGameObject() ) return;
	}
	
	public static bool EditorSceneContainsResolutionContainer()
	{
		return false;
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private static void OnHierarchyWindowChanged()
	{
	} 
} // class
} // namespace
