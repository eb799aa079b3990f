/*
 * Gender values are set explicitly, and Unknown is 0 and so the default.
 */
using UnityEngine;

public enum GoogleGender {
	Unknown = 0, Male = 1, Female = 2
}
