/*
 * Explicit values let raw integer result codes cast straight to members; RESULT_OK is -1, not 0.
 */
using UnityEngine;

public enum AdroidActivityResultCodes {

	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}
