/*
 * ScriptableObject asset holding two string fields for analytics configuration.
 */
using UnityEngine;

namespace Rentavel
{
	public class GBGameAnalyticsSettings : ScriptableObject
	{
		public string GameKey;
		public string SecretKey;
	}
}
