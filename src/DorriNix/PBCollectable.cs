/*
 * Base for spawned pickups. Activation tags the object and clears Collected. Collect marks the
 * pickup collected and awards one coin point or one heart, depending on Type.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	public abstract class PBCollectable : GBSpawn
	{
		public const string TAG = "PBCollectable";

		private const string TWEEN_TAG = "Collected";

		[SerializeField]
		private PBCollectableType _Type;
		[SerializeField]
		private bool _Collected;

	    [SerializeField]
	    private float _PointValue = 1;
        /// <summary>
        /// Serialized with a default of 1 and read-only from code.
        /// </summary>
        public float PointValue 
        {
            get { return _PointValue; }
        }

		public PBCollectableType Type
		{
			get { return _Type; }
			set { _Type = value; }
		}

		public bool Collected
		{
			get { return _Collected; }
			set { _Collected = value; }
		}

		public override void ActivateSpawn (GBSpawnPoint point, GBSpawnWave wave)
		{
			base.ActivateSpawn(point, wave);

			tag = TAG;
			Collected = false;
		}

		public void Collect()
		{
			// Calls after the first do nothing, so a pickup touched twice still awards only once.
			if(!Collected)
			{
				Collected = true;

				if(Type == PBCollectableType.Coin)
				{
					GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.AddToCoinPoints(1);
				}
				else if(Type == PBCollectableType.Heart)
				{
					GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.AwardHearts(null, 1);
				}
			}
		}
	}

}
