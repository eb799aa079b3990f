/*
 * Three achievement states numbered 0 to 2; STATE_UNLOCKED comes first and is the default.
 */
using UnityEngine;

public enum GPAchievementState {
	STATE_UNLOCKED, STATE_REVEALED, STATE_HIDDEN
}
