/*
 * Two members: Birth is 0 and the default, Death is 1.
 */
#region Namespaces
using UnityEngine;
#endregion



#region enum GBParticleSoundPlayerType
namespace Rentavel
{
	public enum GBParticleSoundPlayerType {
		Birth, Death
	}
}
#endregion
