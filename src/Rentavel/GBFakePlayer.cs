/*
 * A device player given its photo directly, as a texture or a GameObject, instead of from the
 * shared image cache; ids use the shared counter, e.g. GBFakePlayer3.
 */
using UnityEngine;

namespace Rentavel
{
	public class GBFakePlayer : GBDevicePlayer
	{
		private Texture2D _photo;

		public GBFakePlayer(string displayName, Texture2D photo) : base(displayName)
		{
			_photo = photo;
		}

		public GBFakePlayer(string displayName, GameObject photo) : base(displayName)
		{
			AltPhoto = photo;
		}

		protected override string IdPrefix { get { return "GBFakePlayer"; } }
		public override Texture2D Photo { get { return _photo; } }
		public GameObject AltPhoto { get; private set; }
	}
}
