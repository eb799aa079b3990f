/*
 * Three purchase states numbered 0 to 2; PURCHASED is the default value.
 */
using UnityEngine;

public enum GooglePurchaseState {
	PURCHASED,
	CANCELED,
	REFUNDED
}
