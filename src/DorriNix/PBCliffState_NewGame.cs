/*
 * Starts a new game. It resets meta and cliff logic, restarts the scroller with scrolling off,
 * clears enemies and spawn points, freezes the intro animations and hides Westly. It then builds a
 * nested state machine holding GameIntro and Play and starts it at GameIntro. DoAction waits on
 * that machine and moves to Game_Over when it ends.
 */
using UnityEngine;
using System.Collections;

using Rentavel;

namespace DorriNix
{

	public class PBCliffState_NewGame : PBCliffState
	{
		public const string NAME = "New Game";

		private GBStateMachine GameMachine;

		public PBCliffState_NewGame(PBCliffGameController controller) : base(controller)
		{

		}

		public override GBStartNextState DoEnable()
		{
			//	Setup player stats

			GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.ResetMetaLogic(1);
			GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.StartGame();
			GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.StartGame();
			//	Setup scene

			Controller.Scroller.Restart();
			Controller.Scroller.On = false;
		
			Controller.Enemies.Reset();
			Controller.SpawnPoints.Reset();

			ResetIntroAnims(true);
			
			Controller.Westly.gameObject.SetActive(false);

			GameMachine = new GBStateMachine(Machine);
			GameMachine.AddState(new PBCliffState_GameIntro(Controller));
			GameMachine.AddState(new PBCliffState_Play(Controller));
			
			GameMachine.Start(PBCliffState_GameIntro.NAME);

			return null;
		}

		public override void DoDisable()
		{
		
		}

		public override void DoPause()
		{
			GameMachine.Stop();
		}

		public override IEnumerator DoAction()
		{
			yield return GameMachine;

			yield return new GBStartNextState("Game_Over");
		}

		public override string Name()
		{
			return NAME;
		}
	}

}
