using UnityEngine;
using Rentavel;

namespace DorriNix
{
	/// <summary>
	/// Timed wave with an optional name shown on the wave text; ShowDisplayName starts out true.
	/// </summary>
	public abstract class PBCliffWave : GBTimedWave
	{
		public PBCliffWave(float spawnDuration, IGBCoroutineController controller) : base(spawnDuration, controller)
		{
            
		}

        public bool ShowDisplayName { get { return _showDisplayName; } set { _showDisplayName = value; } }
        private bool _showDisplayName = true;

		public string DisplayName { get; set; }

		/// <summary>
		/// Every cliff wave is made with the cliff game's controller.
		/// </summary>
		public new PBCliffGameController Controller { get { return (PBCliffGameController)base.Controller; } }
	}
}
