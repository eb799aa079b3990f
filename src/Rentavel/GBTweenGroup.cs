/*
 * Inspector data only: an identifier with tween targets, tween data and offsets, and no behavior
 * of its own.
 */
using UnityEngine;

namespace Rentavel {
public class GBTweenGroup : GBMonoBehaviour
{
	public string Identifier = string.Empty;
	public GBTweenTargets targets = new GBTweenTargets();
	public GBTweenData data = new GBTweenData();
	public GBTweenOffsets offsets = new GBTweenOffsets();
} // class
} // namespace
