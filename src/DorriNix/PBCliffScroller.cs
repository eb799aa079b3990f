/*
 * Scrolls the cliff and rope sprites downward each frame while On is true, and moves the rope
 * bottom and three backgrounds at their own rates. Start sets the sprites' z order and then
 * records every starting position, and Restart puts those positions back. UpdateEndlessScroller
 * moves a group's transform. When the last sprite in its list leaves the main camera's view, it
 * moves that sprite above the first one and rotates it to the front of the list. Cliffs wait until
 * BackgroundA has come down to the trigger object's height before they recycle; the rope recycles
 * freely.
 */
using UnityEngine;
using System.Collections.Generic;
using Rentavel;

namespace DorriNix
{
	public class PBCliffScroller : MonoBehaviour
	{
		public bool On { get; set; }
		public GameObject CliffGroup;
		public List<GameObject> Cliffs;
		public float CliffOverlap = 50;
		public GameObject RopeGroup;
		public List<GameObject> Rope;
		public float RopeOverlap = 3.5f;
		public GameObject RopeBottom;
		public GameObject BackgroundA;
		public GameObject BackgroundB;
		public GameObject BackgroundC;

		public GameObject TriggerEndlessScrollers;
		public GameObject WestlyClimbPlacement;

		public float SpeedA = 1f;
		
		/// <summary>
		/// Starting positions captured in Start and restored by Restart. The arrays are indexed by
		/// each list's order at capture time.
		/// </summary>
		Vector3 CliffGroupPos;
		Vector3[] CliffsPos;
		Vector3 RopeGroupPos;
		Vector3[] RopePos;
		Vector3 RopeBottomPos;
		Vector3 BackgroundAPos;
		Vector3 BackgroundBPos;
		Vector3 BackgroundCPos;
		
		public float SpeedB = 0.2f;

		void Start()
		{
			SetEndlessScrollerZOrder (Cliffs);
			SetEndlessScrollerZOrder (Rope);

			StoreStartingState ();
		}
		
		public void ConfigScroller()
		{
			Vector3 placement = WestlyClimbPlacement.transform.position;
			// Only x changes; y and z keep their current values.
			placement.x = 215f;
			WestlyClimbPlacement.transform.position = placement;
		}
		
		private void StoreStartingState()
		{
			CliffGroupPos = CliffGroup.transform.position;
			CliffsPos = new Vector3[Cliffs.Count];
			for (int i = 0; i < Cliffs.Count; i++) {
				CliffsPos[i] = Cliffs[i].transform.position;
			}
			
			RopeGroupPos = RopeGroup.transform.position;
			RopePos = new Vector3[Rope.Count];
			for (int i = 0; i < Rope.Count; i++) {
				RopePos[i] = Rope[i].transform.position;
			}
			
			RopeBottomPos = RopeBottom.transform.position;
			BackgroundAPos = BackgroundA.transform.position;
			BackgroundBPos = BackgroundB.transform.position;
			BackgroundCPos = BackgroundC.transform.position;
		}

		public void Restart()
		{
			CliffGroup.transform.position = CliffGroupPos;
			for (int i = 0; i < Cliffs.Count; i++) {
				Cliffs[i].transform.position = CliffsPos[i];
			}
			
			RopeGroup.transform.position = RopeGroupPos;
			for (int i = 0; i < Rope.Count; i++) {
				Rope[i].transform.position = RopePos[i];
			}

			RopeBottom.transform.position = RopeBottomPos;
			BackgroundA.transform.position = BackgroundAPos;
			BackgroundB.transform.position = BackgroundBPos;
			BackgroundC.transform.position = BackgroundCPos;

			// Recycling reorders the lists, so the z order is reapplied after the positions are
			// restored.
			SetEndlessScrollerZOrder (Cliffs);
			SetEndlessScrollerZOrder (Rope);
		}

		void Update()
		{
			if(!On)
				return;

			// A negative ScrollSpeed times deltaTime gives this frame's downward displacement; the
			// group transform is what moves.
			UpdateEndlessScroller (Cliffs, CliffGroup.transform, Time.deltaTime * -GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.ScrollSpeed, CliffOverlap, true);
			UpdateEndlessScroller (Rope, RopeGroup.transform, Time.deltaTime * -GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.ScrollSpeed, RopeOverlap, false);

			RopeBottom.transform.Translate(0, Time.deltaTime * -GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.ScrollSpeed, 0);

			BackgroundA.transform.Translate(0, Time.deltaTime * -GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.ScrollSpeed , 0);
			// Backgrounds B and C scale SpeedFactor by SpeedA and SpeedB instead of using
			// ScrollSpeed, so their rate is set separately from the cliffs.
			BackgroundB.transform.Translate(0, Time.deltaTime * SpeedA * -GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.SpeedFactor, 0);
			BackgroundC.transform.Translate(0, Time.deltaTime * SpeedB * -GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.SpeedFactor, 0);
		}

		void UpdateEndlessScroller(List<GameObject> sprites, Transform trans, float speed, float overlap, bool waitForTrigger)
		{
			trans.Translate (0, speed, 0);
			// Index 0 is the top sprite and the last index is the bottom one.
			GameObject bottom = sprites[sprites.Count - 1];
			GameObject top = sprites[0];

			if (!bottom.IsVisibleInCamera (Camera.main))
			{
				// waitForTrigger is true only for the cliffs.
				if(!waitForTrigger || BackgroundA.transform.position.y <= TriggerEndlessScrollers.transform.position.y)
				{
					float height = top.GetBoundsIncludingChildren().size.y;
					Vector3 topPos = top.transform.position;
					Vector3 bottomPos = bottom.transform.position;
					// This puts the bottom sprite at top.y + height − overlap. For example, with
					// top at 100, bottom at −20, height 60 and overlap 50, it moves by 130 to y
					// 110. At most one sprite recycles per call.
					bottom.transform.Translate (0, (topPos.y - bottomPos.y) + height - overlap, 0, Space.World);
					
					sprites.RemoveAt (sprites.Count - 1);
					sprites.Insert (0, bottom);

					SetEndlessScrollerZOrder (sprites);
				}
				
			}
		}

		void SetEndlessScrollerZOrder(List<GameObject> sprites)
		{
			for(int i = 0; i < sprites.Count; i++)
			{
				Vector3 localPos = sprites[i].transform.localPosition;
				// Local z rises by 0.01 per index, so the top sprite (index 0) gets z 0 and index
				// 3 gets 0.03.
				localPos.z = 0.01f * i;
				sprites[i].transform.localPosition = localPos;
			}
		}
	}
}
