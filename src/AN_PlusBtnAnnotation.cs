/*
 * Enum of three annotation options; ANNOTATION_NONE is 0, so it is the default value.
 */
using UnityEngine;

public enum AN_PlusBtnAnnotation {

	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE
}
