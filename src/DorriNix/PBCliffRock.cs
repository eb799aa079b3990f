/*
 * Drives one falling rock: it drops under constant gravity while spinning, and when its countdown
 * runs out while falling in view it "stumbles" by jumping to a new random velocity. Before it is
 * visible it only moves, and it deactivates if it reaches y ≤ 0 first. Once it leaves the camera
 * view it reports an avoided rock unless it hit the hero, then deactivates. ActivateSpawn must run
 * first so that the velocity, stumble timer and trails are set.
 */
using System;
using UnityEngine;
using System.Collections;
using Rentavel;
using PigeonCoopToolkit.Effects.Trails;
namespace DorriNix
{
	public class PBCliffRock : PBEnemy
	{
		/// <summary>
		/// Added to the vertical velocity every unpaused frame in Move, scaled by deltaTime.
		/// </summary>
		private const float GRAVITY = -480;
		public GBRange StartSpeed { get; set; }
        public GBRange RotationSpeed { get; set; }
        public GBRange InitialStumbleDelay { get; set; }
        public GBRange StumbleDelay{ get; set; }
        public GBRange BounceMag { get; set; }
        public GBRange BounceDir { get; set; }
        public AudioClip StumbleSound1;
        public AudioClip StumbleSound2;
        public AudioClip CometSound1;
        public AudioClip CometSound2;
        public GBParticleSystemPool StumbleDustPool;
		public Trail CometTrail;
		public Trail RockTrail;
		private Vector2 Velocity;
		private Vector3 Rotation;
        private float NextStumble;

		public override void ActivateSpawn( GBSpawnPoint point, GBSpawnWave wave )
		{
			base.ActivateSpawn( point, wave );
			Velocity = new Vector2( 0, -StartSpeed.Random() );
			// An empty InitialStumbleDelay falls back to 0.1–0.2 seconds before the first stumble.
			if( InitialStumbleDelay.IsEmpty() ) InitialStumbleDelay = new GBRange( 0.1f, 0.2f );
            NextStumble = InitialStumbleDelay.Random();
            SetRandomRotation();
			// Resetting both trails makes a reused rock start in its plain form. SetComet later
			// switches on the comet trail and hides the rock trail.
			CometTrail.ClearSystem( true );
			CometTrail .Emit = false;	
			CometTrail.gameObject.SetActive( false );
			RockTrail.ClearSystem( true );
			RockTrail.gameObject.SetActive( true );
		}

		public void SetComet()
		{
            CometTrail.Emit = true;
			CometTrail.gameObject.SetActive( true );
			RockTrail.gameObject.SetActive( false );
		}

        private void SetRandomRotation()
        {
            Rotation = new Vector3( 0, 0, RotationSpeed.RandomNegate() );
        }

        public override IEnumerator UpdateSpawn()
        {
            while( !this.gameObject.IsVisibleInCamera( Camera.main ) )
            {
                this.Move();
                if( transform.position.y <= 0 )
                {
                    this.DeactivateSpawn();
                    yield return GBYieldInstructions.Stop;
                }
                yield return GBYieldInstructions.ContinueUpdate;
            }
            while( this.gameObject.IsVisibleInCamera( Camera.main ) )
            {
                // The stumble timer only counts down while the rock is falling. After a bounce
                // with upward velocity, gravity must bring it back down before the next countdown.
                if( Velocity.y < 0 )
                {
                    NextStumble -= Time.deltaTime;
                }
                if( NextStumble <= 0 )
                {
                    NextStumble = StumbleDelay.Random();
                    SetRandomRotation();
                    // A stumble replaces both velocity components with a polar vector. Move is not
                    // called on that frame.
                    Vector2 v = GBVector2Extensions.CreatePolar( BounceMag.Random(), BounceDir.Random() );
                    Velocity.x = v.x;
                    Velocity.y = v.y;
                    // A draw from 1–100 chooses between the two stumble sounds; above 50 picks the
                    // first.
                    AudioClip sound = new GBRange( 1, 100 ).RandomInt() > 50 ? StumbleSound1 : StumbleSound2;
                    AudioSource.PlayClipAtPoint( sound, transform.position );
                    if( CometTrail.Emit )
                    {
                        AudioClip sound2 = new GBRange( 1, 100 ).RandomInt() > 50 ? CometSound1 : CometSound2;
                        AudioSource.PlayClipAtPoint( sound2, transform.position );
                    }
                    GBPooledParticleSystem dust = StumbleDustPool.CheckoutPooledItem();
                    dust.transform.SetPositionXY( this.transform.position );
					Bounds rockBounds = this.gameObject.GetBounds();
					// Dust is placed at the rock's x and y, then lowered by half the rock's height
					// so it appears at the rock's base.
					dust.transform.TranslatePosition( 0, -rockBounds.extents.y, 0);
                    yield return GBYieldInstructions.ContinueUpdate;
                }
                else
                {
                    this.Move();
                    yield return GBYieldInstructions.ContinueUpdate;
                }
            }
			if( ! HitHero )
			{
				GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.AvoidedRock();
			}
            this.DeactivateSpawn();
            yield return GBYieldInstructions.Stop;
        }

        private void Move()
        {
            if( ! Paused )
            {
                Velocity.y += GRAVITY * Time.deltaTime;
                transform.TranslatePosition( (Vector3)( Velocity * Time.deltaTime ) );
                transform.Rotate( Rotation * Time.deltaTime );
            }
        }
	}
}
