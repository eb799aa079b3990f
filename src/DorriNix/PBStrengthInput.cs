/*
 * Turns touches, or arrow keys in the editor, into swipes and taps and plays out the matching
 * exchange between Westley and Fezzik. StartInput launches a per-frame polling coroutine that
 * reads swipes only while Westley is idle. Each handled swipe stops the Fezzik AI, runs an
 * animation sequence chosen from Fezzik's current pose, then restarts the AI. An upward swipe
 * during an opening runs the tap-to-damage struggle and can end the round through the state
 * machine. Pausing makes both readers report nothing, and a tutorial direction limit filters
 * swipes.
 */
using UnityEngine;
using System.Collections;
using Rentavel;

using Random = UnityEngine.Random;

namespace DorriNix {

    public class PBStrengthInput {
        // The shortest distance the player can swipe to get a swipe
        private const float MIN_SWIPE_DISTANCE = 10;

        // Used to poll input and give it to the state machine
        private GBCoroutine Runner;

        // Used to track swipe input
        private Vector3 SwipeStartPos;

        // References to important stuff
        private PBStrengthGameController Controller;
        private PBStrengthFezzik Fezzik;
        private PBStrengthWestley Westley;
        private GBStateMachine Machine;

        // Lets the game ignore input while paused
        bool Paused;

        // Lets the game do exactly what the tutorial calls for
        public PBStrengthSwipeDir LimitInputDirectionForTutorial = PBStrengthSwipeDir.NONE;

        public PBStrengthInput(PBStrengthGameController controller) {
            Controller = controller;
            Fezzik = Controller.Fezzik;
            Westley = Controller.Westley;
        }

        /// <summary>
        /// Machine must be set here before the up-swipe path can push End_Round. Restarting stops
        /// any previous polling coroutine and clears the paused flag.
        /// </summary>
        public void StartInput(GBStateMachine machine) {
            Machine = machine;
            SwipeStartPos = Vector3.zero;
            StopInput();

            Runner = new GBCoroutine(InputAction);
            Controller.StartCoroutine(Runner, GBCoroutineStartCycle.Update);

            ResumeInput();
        }


        public void StopInput() {
            if (Runner != null) {
                Runner.Stop();
                Runner = null;    
            }
        }


        public void PauseInput() {
            Paused = true;
        }


        public void ResumeInput() {
            Paused = false;
        }


        private IEnumerator InputAction() {
            while (true) {
                // A press that begins during Westley's animations is not tracked, because presses
                // are recorded only inside GetSwipeDirection.
                if (Westley.IsIdle()) {
                    switch (GetSwipeDirection()) {
                        case PBStrengthSwipeDir.LEFT: {
                            // The AI is halted for the whole exchange and restarted at its end,
                            // which begins a fresh AI routine or the next tutorial step.
                            Controller.FezzikAI.StopAI();
                            Controller.Tutorial.AllOff();

                            // Dodging left avoids a right-hand punch: the dodge plays without
                            // waiting and the punch misses. Against a left-hand punch the dodge
                            // finishes first and the punch then lands.
                            if (Fezzik.IsStartingPunchWithRight()) {
                                Westley.PlayAvoidLeft();
                                yield return Fezzik.PlayMissedPunch();
                            }
                            else if (Fezzik.IsStartingPunchWithLeft()) {
                                yield return Westley.PlayAvoidLeft();
                                yield return Fezzik.PlayPunch(Controller);
                            }
                            else if (Fezzik.IsOpenForAttack()) {
                                // During an opening the outcome is a coin flip. Half the time
                                // Fezzik swings with the right and misses; otherwise he swings
                                // with the left and hits.
                                if (Random.Range(0.0f, 100.0f) < 50.0f) {
                                    Westley.PlayAvoidLeft();
                                    yield return Fezzik.RaiseRightHand();
                                    yield return Fezzik.PlayMissedPunch();
                                }
                                else {
                                    yield return Fezzik.RaiseLeftHand();
                                    yield return Westley.PlayAvoidLeft();
                                    yield return Fezzik.PlayPunch(Controller);
                                }
                            }
                            else if (Fezzik.IsIdle()) {
                                // Dodging an idle Fezzik draws a punch from a random hand once the
                                // dodge ends.
                                yield return Westley.PlayAvoidLeft();
                                yield return Fezzik.RaiseRandomHand();
                                yield return Fezzik.PlayPunch(Controller);
                            }

                            Controller.FezzikAI.StartAI();
                            break;
                        }

                        case PBStrengthSwipeDir.RIGHT: {
                            Controller.FezzikAI.StopAI();
                            Controller.Tutorial.AllOff();

                            // Mirror of the left case: dodging right avoids a left-hand punch and
                            // runs into a right-hand one.
                            if (Fezzik.IsStartingPunchWithLeft()) {
                                Westley.PlayAvoidRight();
                                yield return Fezzik.PlayMissedPunch();
                            }
                            else if (Fezzik.IsStartingPunchWithRight()) {
                                yield return Westley.PlayAvoidRight();
                                yield return Fezzik.PlayPunch(Controller);
                            }
                            else if (Fezzik.IsOpenForAttack()) {
                                if (Random.Range(0.0f, 100.0f) < 50.0f) {
                                    Westley.PlayAvoidRight();
                                    yield return Fezzik.RaiseLeftHand();
                                    yield return Fezzik.PlayMissedPunch();
                                }
                                else {
                                    yield return Westley.PlayAvoidRight();
                                    yield return Fezzik.RaiseRightHand();
                                    yield return Fezzik.PlayPunch(Controller);
                                }
                            }
                            else if (Fezzik.IsIdle()) {
                                yield return Westley.PlayAvoidRight();
                                yield return Fezzik.RaiseRandomHand();
                                yield return Fezzik.PlayPunch(Controller);
                            }

                            Controller.FezzikAI.StartAI();
                            break;
                        }
                        case PBStrengthSwipeDir.UP: {
                            Controller.FezzikAI.StopAI();
                            Controller.Tutorial.AllOff();

                            // Attacking works only during an opening. Otherwise the up swipe leads
                            // to a hug and a punch, or lets a starting punch land.
                            if (Fezzik.IsOpenForAttack()) {
                                Controller.FezzikHealthMeter.ShowMeter();
                                yield return Westley.PlayStartAttack();

                                // Waits frame by frame for Westley's attack to put Fezzik into the
                                // struggle.
                                while (!Fezzik.IsStruggling()) {
                                    yield return GBYieldInstructions.ContinueUpdate;
                                }

                                bool doingTutorial = Controller.FezzikAI.TryShowFezzikTapTutorial();

                                float struggleStartTime = Time.time;
                                float minStruggle = 1.0f;
                                float maxStruggle = 3.0f;
                                float struggleDuration = Random.Range(minStruggle, maxStruggle);
                                // On the tap tutorial step the struggle lasts the full 3 s;
                                // otherwise it lasts a random 1 to 3 s.
                                if (doingTutorial) {
                                    struggleDuration = maxStruggle;
                                }

                                // Each frame with a tap scores AVOID_POINTS and removes one
                                // health. Example: with 30 health and a 2 s window, 30 taps within
                                // 2 s end the round. The loop also ends early if Fezzik stops
                                // struggling.
                                while (Fezzik.IsStruggling() &&
                                        Time.time - struggleStartTime <= struggleDuration &&
                                        GBSingletonMonoBehaviour<PBStrengthGameLogic>.Instance.FezzikHealth > 0) {
                                    if (GetTap()) {
                                        GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.AddToBaseScore(PBStrengthGameLogic.AVOID_POINTS);
                                        GBSingletonMonoBehaviour<PBStrengthGameLogic>.Instance.HurtFezzik();
                                        Controller.FezzikHealthMeter.UpdateMeter();
                                        Controller.PlayMeterDecreasedSfx();
                                    }

                                    yield return GBYieldInstructions.ContinueUpdate;
                                }

                                if (doingTutorial) {
                                    Controller.Tutorial.AllOff();
                                }

                                // The stinger plays before the meter hides, and the health check
                                // repeats below to choose the ending.
                                if (GBSingletonMonoBehaviour<PBStrengthGameLogic>.Instance.FezzikHealth <= 0) {
                                    AudioSource.PlayClipAtPoint(Controller.ChestOpenStinger, Vector3.zero);
                                }

                                Controller.FezzikHealthMeter.HideMeter();

                                if (GBSingletonMonoBehaviour<PBStrengthGameLogic>.Instance.FezzikHealth <= 0) {
                                    Fezzik.PlayEndStruggleRoundOver();
                                    yield return Westley.PlayEndAttack();

                                    // A knockout ends the round by pushing End_Round and then
                                    // yields Stop.
                                    Machine.PushState("End_Round");
                                    yield return GBYieldInstructions.Stop;
                                }
                                else {
                                    Fezzik.PlayEndStruggle();
                                    yield return Westley.PlayEndAttack();

                                    // Only round one adds a 0.25 s pause before the AI restarts.
                                    if (GBSingletonMonoBehaviour<PBStrengthGameLogic>.Instance.RoundNumber <= 1) {
                                        yield return new GBWaitForSeconds(0.25f);    
                                    }
                                }
                            }
                            else if (Fezzik.IsIdle()) {
                                // An up swipe at an idle Fezzik plays a hug, then Fezzik punches.
                                yield return Westley.PlayHug();
                                yield return Fezzik.RaiseRandomHand();
                                yield return Fezzik.PlayPunch(Controller);
                            }
                            else if (Fezzik.IsStartingPunch()) {
                                yield return Fezzik.PlayPunch(Controller);
                            }

                            Controller.FezzikAI.StartAI();
                            break;
                        }
                    }
                }

                yield return GBYieldInstructions.ContinueUpdate;
            }
        }

        
        private PBStrengthSwipeDir TryLimitSwipeDirection(PBStrengthSwipeDir dir)
        {
            // Applied to every reported direction, so during tutorial steps a wrong swipe comes
            // back as NONE.
            if (LimitInputDirectionForTutorial == PBStrengthSwipeDir.NONE || LimitInputDirectionForTutorial == dir)
            {
                return dir;
            }
            
            return PBStrengthSwipeDir.NONE;
        }
        
        public PBStrengthSwipeDir GetSwipeDirection() {
            if (Paused) {
                return PBStrengthSwipeDir.NONE; 
            }

            // In the editor, arrow keys give instant swipes that are checked before touch input
            // and filtered the same way.
            if (Application.isEditor) {
                if (Input.GetKeyDown(KeyCode.LeftArrow)) {
                    return TryLimitSwipeDirection(PBStrengthSwipeDir.LEFT);
                }
                if (Input.GetKeyDown(KeyCode.RightArrow)) {
                    return TryLimitSwipeDirection(PBStrengthSwipeDir.RIGHT);
                }
                if (Input.GetKeyDown(KeyCode.UpArrow)) {
                    return TryLimitSwipeDirection(PBStrengthSwipeDir.UP);
                }
            }

            // A new press overwrites the start point, so a short drag that never passed the
            // threshold is forgotten at the next press.
            if (Input.GetMouseButtonDown(0)) {
                SwipeStartPos = Input.mousePosition;
            }

            if (SwipeStartPos == Vector3.zero) {
                return PBStrengthSwipeDir.NONE;
            }

            // Checked only while the button is held, so releasing before moving past the threshold
            // gives no swipe.
            if (Input.GetMouseButton(0)) {
                float distance = Vector2.Distance(SwipeStartPos, Input.mousePosition);
                if (distance > MIN_SWIPE_DISTANCE) {
                    Vector2 swipe = Input.mousePosition - SwipeStartPos;
                    // The start position is cleared first, so a held swipe is reported once.
                    SwipeStartPos = Vector3.zero;
                    // Mostly vertical swipes only count when they go up.
                    if (Mathf.Abs(swipe.x) < Mathf.Abs(swipe.y)) {
                        // A downward swipe returns NONE but has already cleared the start point,
                        // so it is spent. Example: a drag of (3, 20) is UP, (3, -20) is dropped
                        // and (-20, 3) is LEFT. When |x| equals |y|, the horizontal branch
                        // decides.
                        if (swipe.y > 0) {
                            return TryLimitSwipeDirection(PBStrengthSwipeDir.UP);
                        }
                    } else {
                        if (swipe.x < 0) {
                            return TryLimitSwipeDirection(PBStrengthSwipeDir.LEFT);
                        }
                        if (swipe.x > 0) {
                            return TryLimitSwipeDirection(PBStrengthSwipeDir.RIGHT);
                        }
                    }
                }
            }

            return PBStrengthSwipeDir.NONE;             
        }

        public bool GetTap() {
            // Reports a new press this frame and is not filtered by the tutorial limit.
            return !Paused && Input.GetMouseButtonDown(0);
        }

        public enum PBStrengthSwipeDir {
            UP = 0,
            LEFT,
            RIGHT,
            NONE
        }
    }
}
