/*
 * Two collection scopes: GLOBAL is 0 and the default, FRIENDS is 1.
 */
using UnityEngine;

public enum GPCollectionType {
	GLOBAL, FRIENDS	
}
