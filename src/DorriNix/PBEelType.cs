/*
 * Two enums: Normal and Boss round kinds, and four eel kinds numbered 0 to 3.
 */
namespace DorriNix {
	public enum PBEelRoundType {
		Normal = 0,
		Boss   = 1
	}
	
	public enum PBEelType {
		Grunt = 0,
		Child,
		SuperSoldier,
		Boss
	}
	
}
