/*
 * Alternates between two clips on click: it plays the current clip and moves to the other, but
 * skips the click while the other clip is still playing.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	public class PBEelEasterEggAudio : GBMonoBehaviour
	{
		GBAudioClip[] clipPlayers;
		public AudioClip clip1;
		public AudioClip clip2;
		int curIdx = 0;



		void OnMouseDown()
		{
			// The clip players are created lazily on the first click.
			if (clipPlayers == null)
			{
				clipPlayers    =  new GBAudioClip[2];
				clipPlayers[0] = new GBAudioClip( clip1, gameObject );
				clipPlayers[1] = new GBAudioClip( clip2, gameObject );
			}

			int nextIdx = curIdx + 1;
			if( nextIdx >= clipPlayers.Length ) { nextIdx = 0; }

			if( !clipPlayers[nextIdx].IsPlaying() )
			{
				clipPlayers[curIdx].Play();
				curIdx = nextIdx;
			}
		}
	}
}
