using UnityEngine;

/// <summary>
/// RESOLUTION_SUCCESS is 0, so an unset field reads as success.
/// </summary>
public enum GADInAppResolution
{
	RESOLUTION_SUCCESS,			// User successfully resolved the problem.
	RESOLUTION_FAILURE,			// User unsuccessfully resolved the problem.
	RESOLUTION_INVALID_PRODUCT,	// Product not owned by user.
	RESOLUTION_CANCELLED		// User pressed back or canceled a dialog.
}
