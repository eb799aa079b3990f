/*
 * Queues achievement texts and shows them one at a time by sliding a banner out and back with a
 * ping-pong position tween started from Update. Show and the unlock callback only add text to the
 * queue. Update takes the next text only when no tween is running, and it clears the tween
 * reference once that tween reports finished. The first Show records the banner's rest position,
 * which every tween uses for its endpoints, so nothing is displayed before Show has run.
 */
using Rentavel;
using UnityEngine;
using System.Collections.Generic;
using TMPro;

namespace DorriNix
{
    public class PBAchievementBanner : GBMonoBehaviour 
    {
        public GameObject           BannerRoot;
        public TextMeshPro          Description;
        public AudioClip            EarnedSfx;
        public bool                 Test = false;
        
        private GBTween tween = null;
        /// <summary>
        /// Nullable so the first Show can tell that the rest position has not been captured yet. It
        /// is captured once and then reused as the return point for every banner.
        /// </summary>
        private Vector3? startingLoc = null;
        private Queue<string> pending = new Queue<string>();

        public void Show( string text )
        {        
            if( null == startingLoc )
            {
                // Record rest position
                startingLoc = BannerRoot.transform.localPosition;
            }

            // Defer display 
            pending.Enqueue( text );
        }

        public void AwardUnlockedCallback( object sender, System.EventArgs args )
        {
            GBAchievement award = sender as GBAchievement;

            // The sender of the unlock event is the achievement, and its Description becomes the
            // banner text.
            Show( award.Description );
        }

        private void Update()
        {
            // Setting Test in the inspector queues two sample banners once and then resets the
            // flag.
            if( Test )
            {
                Test = false;
                Show("Award 1 Earned");
                Show("Award 2 Earned");
            }

            // Clearing a finished tween and starting the next banner are the two branches of one
            // if/else. A banner that finishes therefore frees the slot on one frame, and the next
            // queued text starts no earlier than the following frame.
            if( null != tween && tween.Finished() )
            {
                tween = null;
            }
            else if( pending.Count > 0 && null == tween )
            {
                // Grab next banner to show
                Description.text = pending.Dequeue();

                // Swipe it in
	            GBTweenData data = new GBTweenData();				
	            data.direction = GBTweenDirection.Between;
			
	            data.easeType = GBEaseType.QuadEaseInOut;
	            data.duration = 0.5f;
			
	            data.type = GBTweenType.Position;
	            // The tween runs in PingPong mode between a point 500 units along local x from the
	            // rest position and the rest position itself. Both points are absolute because
	            // relative is false.
	            data.targetValue = new Vector3( startingLoc.Value.x + 500f, startingLoc.Value.y, startingLoc.Value.z );
	            data.targetValueB = startingLoc.Value;
	            data.relative = false;

	            data.mode = GBTweenMode.PingPong;

				data.holdDelay = 3.0f;
    	        data.repeatCount = 1;
    	        data.endDelay = 0.25f;

                BannerRoot.SetActive( true, GBActiveScopeFlags.Nested );

                tween = new GBTween( BannerRoot, data );
                tween.UseRealTime = true;
                StartCoroutine( tween, GBCoroutineStartCycle.Update );

                if( null != EarnedSfx )
                {
                    // The clip plays at the world origin, not at the banner.
                    AudioSource.PlayClipAtPoint( EarnedSfx, Vector3.zero );
                }
            }
        }
    }
}
