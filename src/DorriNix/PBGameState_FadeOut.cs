/*
 * Ends the game scene. It shows the black screen, plays its "OUT" tween, shows the native activity
 * indicator and then loads the main menu scene. The controller's MenuButtonPressed pushes this
 * state.
 */
namespace DorriNix
{
	using System.Collections;
	using Rentavel;
	using UnityEngine;

	/// <summary>
	/// This should only be pushed on existing state machines
	/// </summary>
	public class PBGameState_FadeOut : PBGameState
	{
		public const string NAME = "Fade Out";
		private const string OUT_TWEEN_TAG = "OUT";
		private GBTweenCache TweenCache = new GBTweenCache();
		
		public PBGameState_FadeOut( PBGameController controller )
		:
			base( controller )
		{
		}
		
		public override GBStartNextState DoEnable()
		{
			base.DoEnable();
			
			this.ControllerBase.Gui.BlackScreen.SetActive( true );
			// The tween is built from the black screen once and cached under OUT_TWEEN_TAG, and
			// later entries reuse it.
			if( this.TweenCache.Contains(OUT_TWEEN_TAG) == false )
			{
				this.TweenCache.Add( OUT_TWEEN_TAG, GBTween.CreateFromObject( ControllerBase.Gui.BlackScreen, OUT_TWEEN_TAG ) );
			}
			
			return null;
		}
		
		public override IEnumerator DoAction()
		{
			yield return TweenCache.CreateTween( OUT_TWEEN_TAG );
			
			GBNativeActivityIndicator.ShowActivityIndicator( string.Empty );
			
			// A non-additive load replaces the game scene with the main menu.
			Application.LoadLevel( "MainMenu" );
		}
		
		public override string Name()
		{
			return NAME;
		}
	} // PBGameState_FadeOut
}
