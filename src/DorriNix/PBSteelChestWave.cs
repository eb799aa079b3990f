/*
 * Spawns chests from the controller's chest pool whenever game logic has queued some. The spawn
 * coroutine loops for as long as it runs. On each pass that finds a queued chest, it takes one
 * from the count, waits 0.25 seconds, and spawns it at the next spawn point, so queued chests
 * appear at most one per quarter second.
 */
using System.Collections;
using Rentavel;

namespace DorriNix
{
    public class PBSteelChestWave : PBSteelWave
    {
        public PBSteelChestWave(GBRange startSpeed, GBRange startAngle, GBRange rotationSpeed, GBSpawnPointPool points, PBSteelGameController controller)
        :base(-1, -1, new GBRange(0,0), startSpeed, startAngle, rotationSpeed, controller.ChestPool, points, controller)
        {
        }
        protected override PBSteelEnemyPool GetPool()
        {
            return Game.ChestPool;
        }
        protected override IEnumerator SpawnEnemy()
        {
            while (true)
            {
                if (PBSteelGameLogic.Instance.SpawnChestCount > 0)
                {
                    // The count drops before the delay, so another check during the wait already
                    // sees the reduced number.
                    PBSteelGameLogic.Instance.SpawnChestCount--;
                    yield return new GBWaitForSeconds(0.25f);
                    SpawnEnemy(Points.GetNextPoint());
                }
                yield return GBYieldInstructions.ContinueUpdate;
            }
        }
    }
}
