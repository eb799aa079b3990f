/*
 * Shows a horizontal meter whose arrow tracks Fezzik's health fraction from PBStrengthGameLogic.
 * The meter slides in and out using tweens named IN and OUT that are read from the same object.
 * ResetMeter must run first, because it captures the start position and the tween templates that
 * ShowMeter and HideMeter clone. Only one show or hide tween is kept at a time: starting either
 * one stops the current tween and snaps the object back to its start position.
 */
using Rentavel;
using UnityEngine;

namespace DorriNix
{
    public class PBStrengthMeter : GBMonoBehaviour 
    {
        public GameObject      Arrow;

        public Transform       Filled;

        public Transform       Empty;

        /// <summary>
        /// Signed local-x distance from Filled to Empty. SetArrow measures the arrow back from
        /// Empty by this length times the fill fraction.
        /// </summary>
        private float m_MeterLength;

        private Vector3        m_StartPos;

        private GBCoroutine    m_meter_in  = null;

        private GBCoroutine    m_meter_out = null;

        private GBCoroutine    m_cur_tween = null;

        public void ResetMeter()
        {
            // Only the first call records the position and loads the templates. Later resets keep
            // the position recorded then, even if the meter has been moved since.
            if (null == m_meter_in )
            {
                // Record starting location of Player Strength Meter
                m_StartPos = transform.position;

                // Grab Player Strength Meter's in/out tweens
                m_meter_in   = GBTween.CreateFromObject( gameObject, "IN", false );
                m_meter_out  = GBTween.CreateFromObject( gameObject, "OUT", false );
            }            
        
            // Calculate Meter length
            m_MeterLength = Empty.localPosition.x - Filled.localPosition.x;

            // Start game with Meter's Empty and Filled turned off
            Empty.gameObject.SetActive( false );
            Filled.gameObject.SetActive( false );

            // Start with the Arrow at full
            SetArrow( 1f );

            // Hide Meter instantly
            HideMeter( true );
        }

        public void ShowMeter()
        {
            if( null != m_cur_tween )
            {
                m_cur_tween.Stop();
            }

            // Reset position in case we're transitioning from HideMeter
            transform.position = m_StartPos;

            // Play Meter's tweens
            m_cur_tween = StartCoroutine( GBTween.CloneTween( m_meter_in ), GBCoroutineStartCycle.Update );

            // Show current Fezzik Health
            UpdateMeter();
        }

        public GBCoroutine HideMeter()
        {
            return HideMeter( false );
        }

        private GBCoroutine HideMeter( bool instant )
        {
            if( null != m_cur_tween )
            {
                m_cur_tween.Stop();
            }

            // Reset position in case we're transitioning from ShowMeter
            transform.position = m_StartPos;

            // The template is cloned for each run, so every show or hide starts a fresh tween.
            m_cur_tween = StartCoroutine( GBTween.CloneTween( m_meter_out ), GBCoroutineStartCycle.Update );

            if ( instant )
            {	
                ( ( GBTween ) m_cur_tween ).SetToEnd( );
                m_cur_tween.Stop();
                m_cur_tween = null;
            }

            return m_cur_tween;
        }

        public void UpdateMeter()
        {
            // Example: health 30 of a maximum of 120 gives 0.25. A health above the maximum or
            // below zero is clamped to 1 or 0.
            float fezzikHealthP = PBStrengthGameLogic.Instance.FezzikHealth / (float) PBStrengthGameLogic.Instance.FezzikMaxHealth;
        
            if( fezzikHealthP > 1.0f )
            {
                fezzikHealthP = 1.0f;
            }

            if( fezzikHealthP < 0.0f )
            {
                fezzikHealthP = 0.0f;
            }

            SetArrow( fezzikHealthP );
        }

        private void SetArrow( float percentFilled )
        {
            // Example: with Empty at x 4 and Filled at x -2 the length is 6. A fraction of 0.25
            // puts the arrow at 4 - 1.5 = 2.5, and a fraction of 1 puts it on Filled.
            float pointerOffset = ( m_MeterLength * percentFilled );

            Arrow.transform.SetPositionX( Empty.localPosition.x - pointerOffset, Space.Self );
        }
    }
}
