/*
 * Runs a wave in which Fezzik climbs into view and drops bouncing coins from a spawn point under
 * him, then climbs away when the wave's update loop finishes. The constructor finds that spawn
 * point once. Start sends Fezzik in and prepares the boulder spawn points before the base wave
 * starts. Each SpawnEnemy call spawns one coin and then waits a random 0.3–0.7 seconds.
 */
using UnityEngine;
using Rentavel;
using System.Collections;

namespace DorriNix
{
    #region -Fezzik Chase Wave
    public class PBCliffFezzikChase : PBCliffWave
    {
        public PBCliffFezzikChase(float duration, int count, PBCliffGameController controller) : base(duration, controller)
        {
            DisplayName = "Hot Pursuit " + count;
            StartDelay = PBCliffGameLogic.Instance.WaveStartDelay;

            // The spawn point is a child of Fezzik, so coins appear wherever he currently is.
            FezzikPoint = controller.Fezzik.GetComponentInChildren<GBSpawnPoint>();
        }

        protected GBSpawnPointPool Points { get; set; }
        protected GBSpawnPoint FezzikPoint { get; set; }

        #region Start
        public override GBCoroutine Start()
        {
            Controller.Fezzik.Enter();

            Points = Controller.SpawnPoints.Boulders;
            Points.Random = true;
            // Random order is set before the reset of the pool.
            Points.ResetPool();
            return base.Start();
        }
        #endregion Start

        /// <summary>
        /// Runs when the base wave loop ends and sends Fezzik back up off screen.
        /// </summary>
        protected override void WaveUpdateFinished()
        {
            Controller.Fezzik.Exit();
        }

        // spawn coins from fezzik's position
        protected override IEnumerator SpawnEnemy()
        {
            SpawnCoin(FezzikPoint);
            yield return new GBWaitForSeconds(new GBRange(0.3f, 0.7f).Random());
        }

        protected GBSpawn SpawnCoin(GBSpawnPoint point)
        {
            // The `as` cast gives null when the pool returns nothing or a non-coin; then nothing
            // is spawned and null is returned.
            PBCoin newCoin = Controller.Enemies.CoinBouncers.CheckoutPooledItem() as PBCoin;
            if (newCoin != null)
            {
                // fezzik coins are now bouncers!
                newCoin.SetBouncing();
                // Velocity and delay are zeroed because pooled coins are reused and may keep
                // values from an earlier use.
                newCoin.Velocity = Vector3.zero;
                newCoin.InitialDelay = 0;
                newCoin.ActivateSpawn(point, this);
            }

            return newCoin;
        }
    }
    #endregion -Fezzik Chase Wave
}
