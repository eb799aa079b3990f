/*
 * Spawn group that moves its coins together. Each frame it falls at the scroll speed and spins
 * about its own position. Each child is counter-rotated by the same angle, so the coins keep their
 * orientation while they circle. The group deactivates once all of its children are inactive.
 */
using UnityEngine;
using System.Collections;
using Rentavel;

namespace DorriNix
{

	public class PBCoinGroup : GBSpawnGroup
	{
		private const float ROTATION_SPEED = -45;

		public override IEnumerator UpdateSpawn()
		{
			while(!AllChildrenInactive())
			{
				Move();

				yield return GBYieldInstructions.ContinueUpdate;
			}

			DeactivateSpawn();
		}

		private void Move()
		{
			float rotation = ROTATION_SPEED * Time.deltaTime;

			transform.TranslatePosition(0, -GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.ScrollSpeed * Time.deltaTime, 0, Space.World);
			transform.RotateAround(transform.position, Vector3.forward, rotation);

			for(int i = 0; i < Children.Count; i++)
			{
				GBSpawn childSpawn = Children[i];
				childSpawn.transform.RotateAround(childSpawn.transform.position, Vector3.forward, -rotation);
			}
		}
	}

}
