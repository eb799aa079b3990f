/*
 * Six dialog outcomes numbered 0 to 5 in listed order; YES is the default value.
 */
using UnityEngine;

public enum AndroidDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
