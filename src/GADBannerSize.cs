/*
 * Banner sizes numbered 1 to 5, so 0 matches no member and the default value is unnamed.
 */
using UnityEngine;

public enum GADBannerSize
{
	BANNER = 1,
	SMART_BANNER,
	FULL_BANNER,
	LEADERBOARD,
	MEDIUM_RECTANGLE,
};
