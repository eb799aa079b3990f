/*
 * Inspector data only: a tween data block tagged with an identifier.
 */
using UnityEngine;

namespace Rentavel {
public class GBTweenSettings : GBMonoBehaviour
{
	public GBTweenData data;
	public string Identifier = string.Empty;
}
} // namespace
