/*
 * Three action kinds implicitly numbered 0 to 2, Give_Opening to Rage_Punch.
 */
namespace DorriNix {
	public enum PBStrengthFezzikAction {
		Give_Opening,
		Single_Punch,
		Rage_Punch
	}
	
}
