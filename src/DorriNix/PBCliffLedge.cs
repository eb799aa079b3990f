/*
 * A pooled ledge obstacle that scrolls down the screen at the cliff's scroll speed. ActivateSpawn
 * restores a pooled ledge to its normal state, then gives it a random offset and a random
 * horizontal flip. UpdateSpawn moves it until it comes into view and keeps moving it while it is
 * visible. Once it leaves view it counts as avoided if it never hit the hero, and it is
 * deactivated. A ledge that reaches y ≤ 0 before ever being seen is deactivated without counting.
 */
using UnityEngine;
using Rentavel;
using System.Collections;

namespace DorriNix
{
    public class PBCliffLedge : PBEnemy
    {
        #region PBCliffLedgeSize
        public enum PBCliffLedgeSize
        {
            Small,
            Medium,
            Large
        }
        #endregion PBCliffLedgeSize

        [SerializeField]
        private PBCliffLedgeSize _Size;
        public PBCliffLedgeSize Size { get; private set; }

        /// <summary>
        /// A nonzero value makes Move translate in local space and rotate by that many degrees per
        /// second.
        /// </summary>
        public float MoveFactor { get; set; } // 0 - no rotation, otherwise rotation speed

        /// <summary>
        /// The spawn offset on each axis comes from these ranges through RandomNegate.
        /// </summary>
        public GBRange HShiftFactor { get; set; }
        public GBRange VShiftFactor { get; set; }

        /// <summary>
        /// Darken sets the color to black; ActivateSpawn sets it back to white because pooled
        /// ledges are reused.
        /// </summary>
        public void Darken()
        {
            ((SpriteRenderer)renderer).color = Color.black;
        }

        #region ActivateSpawn
        public override void ActivateSpawn(GBSpawnPoint point, GBSpawnWave wave)
        {
            base.ActivateSpawn(point, wave);

            // make sure not darkened
            ((SpriteRenderer)renderer).color = Color.white;

            MoveFactor = 0;

            // flip randomly
            float hShift = HShiftFactor.RandomNegate();
            float vShift = VShiftFactor.RandomNegate();
            gameObject.transform.TranslatePosition(new Vector3(hShift, vShift, 0), Space.World);

            // About half of spawns flip. Negating the current scale toggles whatever flip the
            // pooled object already had.
            if(Random.Range(0f,100f) > 50f)
            {
                Vector3 scale = gameObject.transform.localScale;
                scale.x *=-1;
                gameObject.transform.localScale = scale;
            }
        }
        #endregion ActivateSpawn

        #region UpdateSpawn
        public override IEnumerator UpdateSpawn()
        {
            // First phase: the ledge scrolls until it becomes visible.
            while (!gameObject.IsVisibleInCamera(Camera.main, true))
            {
                Move();
                
                // A ledge that drops to y ≤ 0 while still unseen ends here, and it does not count
                // as avoided.
                if (transform.position.y <= 0)
                {
                    DeactivateSpawn();
                    yield return GBYieldInstructions.Stop;
                }
                
                yield return GBYieldInstructions.ContinueUpdate;
            }


            // Second phase: the ledge keeps moving until it leaves view.
            while (gameObject.IsVisibleInCamera(Camera.main, true))
            {
                Move();

                yield return GBYieldInstructions.ContinueUpdate;
            }

            if (!HitHero)
            {
                PBCliffGameLogic.Instance.AvoidedLedge();
            }

            DeactivateSpawn();

            yield return GBYieldInstructions.Stop;
        }
        #endregion UpdateSpawn

        #region Move
        private void Move()
        {
            // While paused the ledge stays still, but the coroutine keeps looping and checking
            // visibility.
            if (!Paused)
            {
                if (MoveFactor == 0)
                {
                    // World-space move, for example 65 × 0.02 = 1.3 units down per frame.
                    gameObject.transform.TranslatePosition(0, -PBCliffGameLogic.Instance.ScrollSpeed * Time.deltaTime, 0, Space.World);
                }
                else
                {
                    // With rotation, the local-space move makes the path follow the ledge's
                    // turning.
                    gameObject.transform.Translate(0, -PBCliffGameLogic.Instance.ScrollSpeed * Time.deltaTime, 0);
                    gameObject.transform.Rotate(0, 0, MoveFactor * Time.deltaTime);
                }
            }
        }
        #endregion Move
    }
}
