/*
 * Animates a GameObject's local position, Euler rotation, local scale or renderer material colours
 * over time as a coroutine driven by a GBTween controller. Tweens are built directly, from
 * GBTweenSettings or GBTweenGroup components, or by cloning cached templates in GBTweenCache.
 * Before running, InitializeRuntimeData fills the parallel from/to/delta lists and picks the tween
 * delegate and ease function. Run then advances easeTime each frame and handles delays, looping
 * and ping-pong, and the selected tween delegate writes the eased values. GBTweenData holds the
 * serialisable settings that every tween copies instead of sharing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Rentavel
{
	/// <summary>
	/// A single tween over one target; it can be prepared once (SetToStart) and then started
	/// through a controller, which runs Run as its action.
	/// </summary>
	[System.Serializable]
	public class GBTween : GBCoroutine
	{
		[SerializeField]
		private GameObject _target;
		public GameObject Target { get { return _target; } set { _target = value; } }
		[SerializeField]
		private GBTweenData _settings;
		public GBTweenData		Settings	{ get { return _settings; } private set { _settings = value; } }
		public bool				UseRealTime;

		/** Builder for packed info, to try to avoid garbage. */
		private List<Vector4>	from		= new List<Vector4>();
		private List<Vector4>	to			= new List<Vector4>();
		private List<Vector4>	delta		= new List<Vector4>();
		private List<Renderer>	allRenderers= new List<Renderer>();

		/// <summary>
		/// Run time of one pass in seconds; with Speed units it is derived from distance rather
		/// than copied from settings.
		/// </summary>
		private float			duration;
		/// <summary>
		/// Elapsed time within the current pass; it counts down while forward is false.
		/// </summary>
		private float			easeTime;
		private bool			forward		= true;
		private Action<bool>	tween;
		private GBTweenEase		ease;
		/// <summary>
		/// Set once preparation has run, so later SetToStart calls keep the first snapshot of the
		/// start values.
		/// </summary>
		private bool			didPrep;

		#region Constructors
		/** Default constructor, creates default settings */
		public GBTween()
		{
			Settings = new GBTweenData();
		}

		/** Constructor that also sets the object */
		public GBTween(GameObject target)
		{
			Target = target;
			Settings = new GBTweenData();
		}

		/** Constructor that sets the object and data */
		public GBTween(GameObject target, GBTweenData data)
		{
			Target = target;
			Settings = new GBTweenData(data);
		}

		public GBTween(GameObject target, GBTweenData data, GBTweenOffsets offsets, int offsetsMultiplier) {
			Target = target;
			Settings = new GBTweenData(new GBTweenData(data, offsets, offsetsMultiplier));
		}

		/** Constructor that sets the object, data and target value */
		public GBTween(GameObject target, GBTweenData data, Vector4 targetValue)
		{
			Target = target;
			Settings = new GBTweenData(data);
			Settings.targetValue = targetValue;
		}

		#endregion


		#region Factory Methods
		/// <summary>
		/// Creates a GBTween/GBCoroutineGroup from a GBTweenSettings or GBTweenGroup object.
		/// Throws an exception if neither is found.
		/// </summary>
		/// <param name="gameObject">GameObject to look for the settings</param>
		/// <param name="tag">Filter for which Settings/Group component to use from the object. Null is treated as empty.</param>
		/// <param name="includeChildren">If TRUE, component settings will be searched for in children GameObjects as well.</param>
		public static GBCoroutine CreateFromObject(GameObject gameObject, string tag = "", bool includeChildren = false)
		{
			// Both lookups run with assertExists false, so a missing kind yields null here rather
			// than an exception.
			GBCoroutine s = p_CreateFromSettings(gameObject, tag, includeChildren, false);
			GBCoroutine g = p_CreateFromGroup(gameObject, tag, includeChildren, false);
			if(s == null && g == null) throw new Exception("Expected GBTweenSettings or GBTweenGroup with tag=" + tag + " on object " + gameObject.DeepName());
			// Matches of both kinds are wrapped together in one group that holds the settings
			// result and the group result.
			if(s != null && g != null) {
				GBCoroutineGroup all = new GBCoroutineGroup();
				all.Add(s);
				all.Add(g);
				return all;
			}
			return (s != null) ? s as GBCoroutine : g as GBCoroutine;
		}

		public static GBCoroutine CreateFromSettings(GameObject gameObject, string tag = "", bool includeChildren = false)
		{
			return p_CreateFromSettings(gameObject, tag, includeChildren, true) as GBCoroutine;
		}

		public static GBCoroutineGroup CreateFromGroup(GameObject gameObject, string tag = "", bool includeChildren = false)
		{
			return p_CreateFromGroup(gameObject, tag, includeChildren, true) as GBCoroutineGroup;
		}

		public static GBCoroutine p_CreateFromSettings(GameObject gameObject, string tag, bool includeChildren, bool assertExists)
		{
			// A lone component is returned without comparing its Identifier to the tag; the tag
			// filter only applies when two or more components are found.
			if(tag == null) tag = string.Empty;
			GBTweenSettings[] settings;
			if(includeChildren == true) {
				settings = gameObject.GetComponentsInChildren<GBTweenSettings>(true);
			}
			else {
				settings = gameObject.GetComponents<GBTweenSettings>();
			}
			if(assertExists == true && settings.Length == 0) throw new Exception("Expected GBTweenSettings on object " + gameObject.DeepName());
			if(settings.Length == 0) return null;
			if(settings.Length == 1) return new GBTween(gameObject, settings[0].data);
			List<GBTweenSettings> foundSettings = new List<GBTweenSettings>();
			for(int i=0, c=settings.Length; i<c; ++i) {
				if(tag == settings[i].Identifier) foundSettings.Add(settings[i]);
			}
			// If several components exist but none carries the tag, the result is null, or an
			// exception when assertExists is set.
			if(foundSettings.Count == 0) {
				if(assertExists == true) throw new Exception("Expected GBTweenSettings with tag=" + tag + " on object " + gameObject.DeepName());
				return null;
			}
			if(foundSettings.Count == 1) {
				return new GBTween(gameObject, foundSettings[0].data);
			}
			GBCoroutineGroup group = new GBCoroutineGroup();
			for(int i=0, c=foundSettings.Count; i<c; ++i) {
				if(tag == foundSettings[i].Identifier) group.Add(new GBTween(gameObject, foundSettings[i].data));
			}
			return group;
		}

		private static GBCoroutineGroup p_CreateFromGroup(GameObject gameObject, string tag, bool includeChildren, bool assertExists)
		{
			if(tag == null) tag = string.Empty;
			GBTweenGroup[] settings;
			if(includeChildren == true) {
				settings = gameObject.GetComponentsInChildren<GBTweenGroup>(true);
			}
			else {
				settings = gameObject.GetComponents<GBTweenGroup>();
			}
			if(assertExists == true && settings.Length == 0) throw new Exception("Expected GBTweenGroup on object " + gameObject.DeepName());
			if(settings.Length == 0) return null;
			GBCoroutineGroup group = new GBCoroutineGroup();
			for(int i=0, c=settings.Length; i<c; ++i) {
				GBTweenGroup gtg = settings[i];
				// Each target's copy of data is rebuilt by Set with offset index j, and the
				// GBTween constructor copies it again, so targets do not share one settings
				// object.
				GBTweenData data = new GBTweenData();
				if(tag != gtg.Identifier) continue;
				// For example, a group with three targets yields three tweens whose settings come
				// from gtg.data processed by offsets with multipliers 0, 1 and 2.
				for(int j=0, d=gtg.targets.Length; j<d; ++j) {
					GameObject g = gtg.targets[j];
					data.Set(gtg.data, gtg.offsets, j);
					group.Add(new GBTween(g, data));
				}
			}
			if(assertExists == true && group.Count == 0) throw new Exception("Expected GBTweenGroup with tag=" + tag + " on object " + gameObject.DeepName());
			if(group.Count == 0) return null;
			return group;
		}
		#endregion


		#region Preparation and preview methods
		/// <summary>
		/// Prepares only once: it captures start and end values, then snaps the target to the start
		/// state. Later calls do nothing, even if the transform has moved since.
		/// </summary>
		public void SetToStart()
		{
			if(didPrep == true) return;
			InitializeRuntimeData();
			SetStartState();
			didPrep = true;
		}

		/// <summary>
		/// Writes the final values through the tween delegate, marks the whole duration as elapsed,
		/// and stops the coroutine. Preparation runs first if it has not happened yet.
		/// </summary>
		public void SetToEnd()
		{
			if(didPrep == false) SetToStart();
			tween(true);
			easeTime = duration;
			Stop();
		}

		/// <summary>
		/// Preparation runs before the action is set, so Run always finds from, to, delta, tween
		/// and ease filled in.
		/// </summary>
		internal override void _Start(IGBCoroutineController controller)
		{
			if(didPrep == false) SetToStart();
			this.ActionDelegate = Run;
			base._Start(controller);
		}

		/// <summary>
		/// Lists are cleared first because the same instance can be prepared again after didPrep is
		/// reset elsewhere or by Set.
		/// </summary>
		private void InitializeRuntimeData()
		{
			from.Clear();
			to.Clear();
			delta.Clear();
			allRenderers.Clear();
			switch(Settings.type)
			{
			case GBTweenType.Position:
				// With Between, both ends come from settings and the current transform is ignored;
				// relative makes targetValueB an offset from targetValue.
				if(Settings.direction == GBTweenDirection.Between) {
					from.Add(Settings.targetValue);
					to.Add(Settings.relative ? Settings.targetValueB + Settings.targetValue : Settings.targetValueB);
				} else {
					from.Add( Target.transform.localPosition );
					to.Add( Settings.relative ? (Vector4)Target.transform.localPosition + Settings.targetValue : Settings.targetValue );
				}
				break;
				
			case GBTweenType.Rotation:
				if(Settings.direction == GBTweenDirection.Between) {
					from.Add ( Settings.targetValue );
					to.Add( Settings.relative ? Settings.targetValueB + Settings.targetValue : Settings.targetValueB );
				} else {
					from.Add ( Target.transform.eulerAngles );
					to.Add( Settings.relative ? (Vector4)Target.transform.eulerAngles + Settings.targetValue : Settings.targetValue );
				}
				break;
				
			case GBTweenType.Scale:
				if(Settings.direction == GBTweenDirection.Between) {
					from.Add ( Settings.targetValue );
					to.Add( Settings.relative ? Settings.targetValueB + Settings.targetValue : Settings.targetValueB );
				} else {
					from.Add ( Target.transform.localScale );
					to.Add( Settings.relative ? (Vector4)Target.transform.localScale + Settings.targetValue : Settings.targetValue );
				}
				break;
				
			case GBTweenType.Color:
				if(Target.renderer != null) allRenderers.Add(Target.renderer);
				if(Settings.direction == GBTweenDirection.Between) {
					from.Add ( Settings.targetValue );
					to.Add( Settings.relative ? Settings.targetValueB + Settings.targetValue : Settings.targetValueB );
				} else {
					// With To or From, every child renderer is gathered and each one keeps its own
					// current colour as its start value.
					Target.ProcessChildComponents<Renderer>(delegate(Renderer r) { allRenderers.Add (r); }, true);
					for(int i=0, c=allRenderers.Count; i<c; ++i) {
						from.Add( allRenderers[i].material.color );
					}
					for(int i=0, c=from.Count; i<c; ++i) {
						// Target colours are clamped per channel to 0..1. For example, a start of
						// (0.8,0.5,0.5,1) plus a relative offset of (0.5,0,0,-1.5) gives
						// (1.3,0.5,0.5,-0.5), which is stored as (1,0.5,0.5,0).
						Vector4 toValue = Settings.relative ? from[i] + Settings.targetValue : Settings.targetValue;
						if(toValue.x > 1) toValue.x = 1;
						if(toValue.y > 1) toValue.y = 1;
						if(toValue.z > 1) toValue.z = 1;
						if(toValue.w > 1) toValue.w = 1;
						if(toValue.x < 0) toValue.x = 0;
						if(toValue.y < 0) toValue.y = 0;
						if(toValue.z < 0) toValue.z = 0;
						if(toValue.w < 0) toValue.w = 0;
						to.Add( toValue );
					}
				}
				break;
			}
			
			// In Speed units, Settings.duration is read as a rate, and the time comes from the
			// longest distance among all entries. For example, from (0,0,0) to (3,4,0) at 2 gives
			// 5 / 2 = 2.5 seconds.
			if(Settings.units == GBTweenUnits.Speed) {
				float maxDist = -1;
				for(int i=0, c=from.Count; i<c; ++i) {
					Vector4 d = (to[i] - from[i]);
					maxDist = Mathf.Max( maxDist, d.magnitude );
				}
				duration = maxDist / Settings.duration;
			} else {
				duration = Settings.duration;
			}
			
			p_SetTweenFunction();
			
			// From swaps the two lists after the duration is computed, so the tween starts at the
			// target value and ends at the captured current value. The duration is unaffected
			// because the distance is the same either way.
			if(Settings.direction == GBTweenDirection.From)
			{
				List<Vector4> lz = from;
				from = to;
				to = lz;
			}
			
			// Deltas are taken after the swap so that from plus delta always reaches to in the
			// playing direction.
			for(int i=0, c=to.Count; i<c; ++i) {
				delta.Add( to[i] - from[i] );
			}
			
			ease = GBTweenMath.EaseTypes[(int)Settings.easeType];
		}
		
		private void p_SetTweenFunction()
		{
			switch(Settings.type)
			{
			case GBTweenType.Position:
				tween = TweenPosition;
				break;
			case GBTweenType.Rotation:
				tween = TweenRotation;
				break;
			case GBTweenType.Scale:
				tween = TweenScale;
				break;
			case GBTweenType.Color:
				tween = TweenColor;
				break;
			}
		}

		/// <summary>
		/// Copies a prepared tween into this fresh instance. It first prepares the source, so the
		/// clone reuses the source's captured start and end values rather than re-reading the
		/// transform. It then applies the start state to the shared target.
		/// </summary>
		private GBTween Set(GBTween dna)
		{
			if(dna.didPrep == false) dna.SetToStart();
			Target = dna.Target;
			Settings = new GBTweenData(dna.Settings);
			UseRealTime = dna.UseRealTime;
			for(int i=0, c=dna.from.Count; i<c; ++i) {
				from.Add(dna.from[i]);
			}
			for(int i=0, c=dna.to.Count; i<c; ++i) {
				to.Add(dna.to[i]);
			}
			for(int i=0, c=dna.delta.Count; i<c; ++i) {
				delta.Add(dna.delta[i]);
			}
			for(int i=0, c=dna.allRenderers.Count; i<c; ++i) {
				allRenderers.Add(dna.allRenderers[i]);
			}
			ease = dna.ease;
			duration = dna.duration;
			forward = dna.forward;
			p_SetTweenFunction();
			SetStartState();
			didPrep = true;
			return this;
		}
		/// <summary>
		/// Snaps the target to from, which after a From swap is the settings' target value.
		/// </summary>
		private void SetStartState()
		{
			switch(Settings.type)
			{
			case GBTweenType.Position:
				Target.transform.localPosition = from[0];
				break;
			case GBTweenType.Rotation:
				Target.transform.eulerAngles = from[0];
				break;
			case GBTweenType.Scale:
				Target.transform.localScale = from[0];
				break;
			case GBTweenType.Color:
				for(int i=0, c=allRenderers.Count; i<c; ++i) {
					allRenderers[i].material.color = from[i];
				}
				break;
			}
		}
		#endregion


		#region Selecting delta time
		/// <summary>
		/// Real time is read from GBTime when UseRealTime is set; otherwise Unity's scaled
		/// Time.deltaTime applies.
		/// </summary>
		private float DeltaTime()
		{
			return (UseRealTime == true) ? GBTime.Instance.DeltaTimeReal : Time.deltaTime;
		}
		#endregion


		private IEnumerator Run()
		{
			// Skip the initial frames, keeping track of the time they took
			float skipTime = 0f;
			// Time spent in skipped frames is counted against the start delay, so skipping frames
			// does not lengthen the total wait.
			int skipFrames = Settings.skipFrames;
			while(skipFrames-- > 0) {
				yield return GBYieldInstructions.ContinueUpdate;
				skipTime += DeltaTime();
			}

			float delay = Settings.startDelay;
			if(delay > 0f) {
				// When forward is false the sign flips, so the skipped time adds to the delay
				// instead of reducing it.
				delay -= forward ? skipTime : -skipTime;
			}
			while(delay > 0f) {
				delay -= forward ? DeltaTime() : -DeltaTime();
				yield return GBYieldInstructions.ContinueUpdate;
			}
			// The delay loop ends with delay at zero or below, so -delay is the overshoot carried
			// into the first pass. startOffset is then added as a fraction of duration; for
			// example, 0.5 starts a 2-second tween at 1 second.
			easeTime = forward ? -delay : delay;
			easeTime += duration*Settings.startOffset;

			int loopCount = 0;
			bool done = false;
			while(done == false)
			{
				easeTime += (forward) ? DeltaTime() : -DeltaTime();
				// A pass ends when easeTime reaches duration going forward or drops below zero
				// going backward.
				if((forward == true && easeTime >= duration) || (forward == false && easeTime < 0)) {
					loopCount++;
					switch(Settings.mode)
					{
					case GBTweenMode.Once:
						// Once clamps to the end, and the tween(done) call below writes the exact
						// final values.
						easeTime = duration;
						done = true;
						break;
						
					case GBTweenMode.Loop:
						// repeatCount counts passes; INFINITE_REPEATS never finishes. For example,
						// repeatCount 3 ends after the third pass.
						done = !(Settings.repeatCount == GBTweenData.INFINITE_REPEATS || loopCount < Settings.repeatCount);
						if(done == false) {
							tween(true);
							// The end values are written before the repeat delay so the target
							// rests exactly at the end while waiting.
							yield return DoDelay(Settings.repeatDelay);
							// The overshoot carries into the next pass.
							easeTime = forward ? easeTime - duration : easeTime + duration;
						}
						break;
						
					case GBTweenMode.PingPong:
						// One repeat is a there-and-back pair, because loopCount is halved. With
						// repeatCount 1, the first turn (loopCount 1) continues and the return
						// (loopCount 2) finishes.
						done = !(Settings.repeatCount == GBTweenData.INFINITE_REPEATS || (loopCount/2) < Settings.repeatCount);
						if(done == false) {
							tween(true);
							// Odd loop counts mark the far end and use holdDelay; even counts mark
							// the return to the start and use repeatDelay.
							float pingPongDelay = (loopCount%2 == 0) ? Settings.repeatDelay : Settings.holdDelay;
							yield return DoDelay(pingPongDelay);
							// The overshoot is reflected, then the direction flips. For example,
							// with duration 1, easeTime 1.03 going forward becomes 0.97 going
							// backward, and -0.02 going backward becomes 0.02 going forward.
							easeTime = forward ? duration - (easeTime - duration) : -easeTime;
							forward = !forward;
						}
						break;
					}
				}
				
				// On the finishing frame, tween(true) snaps to to or from depending on the final
				// direction instead of easing.
				tween(done);
				if(done == false) {
					yield return GBYieldInstructions.ContinueUpdate;
				}
			}
			// With no end delay, one more frame is still yielded before the coroutine finishes.
			if(Settings.endDelay <= 0) {
				yield return GBYieldInstructions.ContinueUpdate;
			} else {
				yield return DoDelay(Settings.endDelay);
			}
		}

		/// <summary>
		/// Passes the delay to DelayAction, which reads it when the nested coroutine starts. A
		/// second DoDelay call before then would replace the value.
		/// </summary>
		private float _delayParam;
		/// <summary>
		/// A positive delay becomes a nested coroutine to wait on; zero or a negative value
		/// continues immediately.
		/// </summary>
		private YieldInstruction DoDelay(float delay)
		{
			if(delay > 0)
			{
				_delayParam = delay;
				return new GBCoroutine(DelayAction);
			}
			return GBYieldInstructions.ContinueImmediately;
		}
		private IEnumerator DelayAction()
		{
			float delay = _delayParam;
			while(delay > 0) {
				delay -= DeltaTime();
				yield return GBYieldInstructions.ContinueUpdate;
			}
		}

		#region Built-in tween functions
		private void TweenPosition(bool finished)
		{
			if(finished == true) {
				// In a finished state the target snaps to to when going forward, or back to from
				// after a ping-pong ends on a return pass.
				Target.transform.localPosition = forward ? to[0] : from[0];
				return;
			}
			
			Vector4 f = from[0];
			Vector4 d = delta[0];
			
			Vector3 pos = new Vector3();
			// Each axis is eased on its own: ease gets the elapsed time, start, change, duration
			// and the two optional settings parameters, and the w component is ignored.
			pos.x = ease(easeTime, f.x, d.x, duration, Settings.optParam1, Settings.optParam2);
			pos.y = ease(easeTime, f.y, d.y, duration, Settings.optParam1, Settings.optParam2);
			pos.z = ease(easeTime, f.z, d.z, duration, Settings.optParam1, Settings.optParam2);
			Target.transform.localPosition = pos;
		}
		
		private void TweenRotation(bool finished)
		{
			if(finished == true) {
				Target.transform.eulerAngles = forward ? to[0] : from[0];
				return;
			}
			
			Vector4 f = from[0];
			Vector4 d = delta[0];
			
			Vector3 eul = new Vector3();
			eul.x = ease(easeTime, f.x, d.x, duration, Settings.optParam1, Settings.optParam2);
			eul.y = ease(easeTime, f.y, d.y, duration, Settings.optParam1, Settings.optParam2);
			eul.z = ease(easeTime, f.z, d.z, duration, Settings.optParam1, Settings.optParam2);
			Target.transform.eulerAngles = eul;
		}
		
		private void TweenScale(bool finished)
		{
			if(finished == true) {
				Target.transform.localScale = forward ? to[0] : from[0];
				return;
			}
			
			Vector4 f = from[0];
			Vector4 d = delta[0];
			
			Vector3 scl = new Vector3();
			scl.x = ease(easeTime, f.x, d.x, duration, Settings.optParam1, Settings.optParam2);
			scl.y = ease(easeTime, f.y, d.y, duration, Settings.optParam1, Settings.optParam2);
			scl.z = ease(easeTime, f.z, d.z, duration, Settings.optParam1, Settings.optParam2);
			Target.transform.localScale = scl;
		}
		
		private void TweenColor(bool finished)
		{
			if(finished == true) {
				for(int i=0, c=allRenderers.Count; i<c; ++i) {
					allRenderers[i].material.color = forward ? to[i] : from[i];
				}
				return;
			}
			
			// The loop runs over the renderer count, so from and delta must hold at least one
			// entry per renderer.
			int l = allRenderers.Count;
			for(int i=0; i<l; ++i) {
				Vector4 color = new Vector4();
				color.x = ease(easeTime, from[i].x, delta[i].x, duration, Settings.optParam1, Settings.optParam2);
				color.y = ease(easeTime, from[i].y, delta[i].y, duration, Settings.optParam1, Settings.optParam2);
				color.z = ease(easeTime, from[i].z, delta[i].z, duration, Settings.optParam1, Settings.optParam2);
				color.w = ease(easeTime, from[i].w, delta[i].w, duration, Settings.optParam1, Settings.optParam2);
				allRenderers[i].material.color = color;
			}
		}
		#endregion


		#region Static factory methods
		/** Builder function for fade-out */
		public static GBTween FadeOut(GameObject target, float duration = 0.5f, GBEaseType ease = GBEaseType.QuadEaseIn)
		{
			GBTween dna = new GBTween();
			dna.Settings.direction = GBTweenDirection.To;
			dna.Settings.type = GBTweenType.Color;
			dna.Settings.easeType = ease;
			dna.Settings.targetValue = new Color(1, 1, 1, 0);
			dna.Settings.units = GBTweenUnits.Time;
			dna.Settings.duration = duration;
			dna.Target = target;
			return dna;
		}

		/** Builder function for fade-in */
		public static GBTween FadeIn(GameObject target, float duration = 0.5f, GBEaseType ease = GBEaseType.QuadEaseIn)
		{
			GBTween dna = new GBTween();
			dna.Settings.direction = GBTweenDirection.To;
			dna.Settings.type = GBTweenType.Color;
			dna.Settings.easeType = ease;
			dna.Settings.targetValue = new Color(1, 1, 1, 1);
			dna.Settings.units = GBTweenUnits.Time;
			dna.Settings.duration = duration;
			dna.Target = target;
			return dna;
		}
		#endregion


		/// <summary>
		/// Dispatches on the runtime type; anything that is not a GBTween is treated as a group.
		/// </summary>
		public static GBCoroutine CloneTween(GBCoroutine c) {
			GBTween d = c as GBTween;
			GBCoroutineGroup cg = c as GBCoroutineGroup;
			if(d != null) return CloneTween(d);
			else return CloneTween(cg);
		}

		public static GBCoroutine CloneTween(GBTween t) {
			return new GBTween().Set(t);
		}

		/// <summary>
		/// Clones a group recursively, so nested groups keep their shape and each leaf tween is
		/// copied through Set.
		/// </summary>
		public static GBCoroutine CloneTween(GBCoroutineGroup g) {
			GBCoroutineGroup ngr = new GBCoroutineGroup();
			foreach(GBCoroutine child in g._runners) {
				ngr.Add(CloneTween(child));
			}
			return ngr;
		}

		/// <summary>
		/// Visits every GBTween inside nested groups depth-first; coroutines of other types are
		/// skipped.
		/// </summary>
		public static void ProcessTweens(GBCoroutine c, Action<GBTween> callback) {
			if(c is GBTween) {
				callback(c as GBTween);
			}
			else if(c is GBCoroutineGroup){
				GBCoroutineGroup cg = c as GBCoroutineGroup;
				cg.ProcessChild(delegate(GBCoroutine child) { ProcessTweens(child, callback); });
			}
		}
	}

	/// <summary>
	/// Keeps tween templates under string tags and hands out fresh clones, so the stored templates
	/// are never run themselves.
	/// </summary>
	public class GBTweenCache
	{
		private Dictionary<string, List<GBCoroutine>> Tweens = new Dictionary<string, List<GBCoroutine>>();

		/// <summary>
		/// Adding the same tag again appends to its list rather than replacing it, and the same
		/// tween is returned for chaining.
		/// </summary>
		public GBCoroutine Add(string tag, GBCoroutine tween) {
			if(Tweens.ContainsKey( tag ) == false) {
				Tweens.Add( tag, new List<GBCoroutine>() );
			}
			Tweens.Get( tag ).Add( tween );
			return tween;
		}

		public void Add(string tag, params GBCoroutine[] tween) {
			int Length = tween.Length;
			for(int i = 0; i < Length; ++i) {
				Add( tag, tween[i] );
			}
		}

		/// <summary>
		/// One template under a tag gives a single clone; several give a group holding one clone of
		/// each, in insertion order.
		/// </summary>
		public GBCoroutine CreateTween(string tag) {
			List<GBCoroutine> templates = Tweens.Get( tag, null );
			if(templates.Count == 1) return GBTween.CloneTween( templates[0] );
			GBCoroutineGroup ngr = new GBCoroutineGroup();
			int Length = templates.Count;
			for(int i = 0; i < Length; ++i) {
				ngr.Add( GBTween.CloneTween( templates[i] ) );
			}
			return ngr;
		}

		public bool Contains(string tag) {
			return Tweens.ContainsKey(tag);
		}
	}

	/// <summary>
	/// Serialisable tween settings that GBTween instances copy through Set rather than share.
	/// </summary>
	[Serializable]
	public class GBTweenData
	{
		/// <summary>
		/// Sentinel for repeatCount that makes Loop and PingPong modes run forever.
		/// </summary>
		public const int INFINITE_REPEATS = -1;

		/** Data for the tween */
		public GBTweenType		type;
		public GBTweenMode		mode;
		public GBTweenDirection	direction;
		
		/** Adjustable parameters */
		public Vector4			targetValue		= new Vector4();
		public Vector4			targetValueB	= new Vector4();
		public GBEaseType		easeType		= GBEaseType.QuadEaseInOut;
		public float			optParam1		= 0;
		public float			optParam2		= 0;
		
		public int				skipFrames		= 0;	// Number of initial frames to skip
		public float			startOffset		= 0;	// Time elapsed since start of animation before play begins
		public float			startDelay		= 0;	// Delay before playing after start of script
		public int				repeatCount		= INFINITE_REPEATS;
		public float			repeatDelay		= 0;
		public float			holdDelay		= 0;
		public float			endDelay		= 0;
		public GBTweenUnits		units;
		public float			duration		= 1f;
		public bool				relative		= false;

		/** Default constructor */
		public GBTweenData()
		{ }

		/** Copy constructor */
		public GBTweenData(GBTweenData dna)
		{
			Set(dna);
		}

		/** Mix and match constructor */
		public GBTweenData(GBTweenData dna, GBTweenOffsets offsets, int offsetMultiplier) {
			Set(dna, offsets, offsetMultiplier);
		}

		/// <summary>
		/// Copies field by field, so any field added to the class must also be added here, or
		/// copies and clones will silently drop it.
		/// </summary>
		public void Set(GBTweenData dna)
		{	// Manual copy of data
			type			= dna.type;
			mode			= dna.mode;
			direction		= dna.direction;
			targetValue		= dna.targetValue;
			targetValueB	= dna.targetValueB;
			easeType		= dna.easeType;
			optParam1		= dna.optParam1;
			optParam2		= dna.optParam2;
			skipFrames		= dna.skipFrames;
			startOffset		= dna.startOffset;
			startDelay		= dna.startDelay;
			repeatDelay		= dna.repeatDelay;
			holdDelay		= dna.holdDelay;
			endDelay		= dna.endDelay;
			repeatCount		= dna.repeatCount;
			units			= dna.units;
			duration		= dna.duration;
			relative		= dna.relative;
		}

		/// <summary>
		/// Offsets are applied after the copy, using offsetMultiplier, which the group factory sets
		/// to each target's index.
		/// </summary>
		public void Set(GBTweenData dna, GBTweenOffsets offsets, int offsetMultiplier) {
			Set(dna);
			if(offsets != null) offsets.Process(this, offsetMultiplier);
		}
	}
}
