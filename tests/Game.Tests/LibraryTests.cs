/*
 * Exercises the studio library piece by piece, outside any mini-game: tweens and easing,
 * coroutines and the state machine, object pools and spawn waves, input, buttons and audio, file
 * saving and image loading, and screen layout and sprite selection. Scene objects are made inside
 * Host.Build, through the Built helper when one object is needed back, and time is moved on with
 * Run, or one frame at a time with Host.Frame, before results are read. Several tests rest on
 * exact numbers derived from screen, sprite and atlas sizes, and the comments beside them trace
 * that arithmetic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DorriNix;
using Rentavel;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
	/// <summary>The studio library's facilities, each through its own entry, grouped by facility.</summary>
	public class LibraryTests : GameTest
	{
		/// <summary>
		/// Returns whatever the lambda stored in the local once Host.Build returns; it is
		/// default(T) if the lambda has not been run by then.
		/// </summary>
		private static T Built<T>(Func<T> build)
		{
			T result = default(T);
			Host.Build(() => result = build());
			return result;
		}

		#region Tweens
		[Fact]
		public void ATweenReachesItsEndValueInItsTimeAndAComponentStaggersItsTargets()
		{
			GameObject box = Built(() => Obj("Box"));
			// A linear one-second tween from x = 0 to 100: at 0.5 s x is about 50, and the range
			// 40 to 60 allows for frame steps; at 1.1 s it must sit exactly on 100, and 0.1 s more
			// lets it report finished.
			GBTweenData data = new GBTweenData { type = GBTweenType.Position, direction = GBTweenDirection.To, duration = 1f, easeType = GBEaseType.Linear, mode = GBTweenMode.Once };
			GBTween tween = new GBTween(box, data, new Vector3(100f, 0f, 0f));
			GBMasterCoroutineController.Instance.StartCoroutine(tween);
			Run(0.5f);
			Assert.InRange(box.transform.position.x, 40f, 60f);
			Run(0.6f);
			Assert.Equal(100f, box.transform.position.x);
			Run(0.1f);
			Assert.True(tween.Finished());

			List<GameObject> done = new List<GameObject>();
			GBTweenComponent group = Built(() =>
			{
				GBTweenComponent c = Obj<GBTweenComponent>("Group");
				// With autoPlay off nothing moves until Play; each target scales to 2 over 0.5 s,
				// and the start delay staggers the second target.
				c.autoPlay = false;
				c.targets.objects = new[] { Obj("A"), Obj("B") };
				c.settings = new GBTweenData { type = GBTweenType.Scale, direction = GBTweenDirection.To, duration = 0.5f, mode = GBTweenMode.Once, targetValue = new Vector3(2f, 2f, 1f) };
				c.offsets.startDelay = 1f;
				return c;
			});
			group.Completed += (s, e) => done.Add(e.Action.Target);
			group.Play();
			// At 0.8 s only the first target has reported and the second is still at scale 1;
			// after 1.8 s both have, the second now at 2, which fits the second starting a second
			// after the first and finishing at 1.5 s.
			Run(0.8f);
			Assert.Equal(new[] { group.targets[0] }, done);
			Assert.Equal(1f, group.targets[1].transform.localScale.x);
			Run(1f);
			Assert.Equal(2, done.Count);
			Assert.Equal(2f, group.targets[1].transform.localScale.x);

			// Played again while enabled: each tween still reports once.
			group.Play();
			Run(2f);
			// A count of 4, one report per target per play, rules out a tween from the first play
			// reporting again.
			Assert.Equal(4, done.Count);
		}

		[Fact]
		public void EveryEaseStartsAtTheStartAndEndsAtTheEndValue()
		{
			// The ease table is indexed by the enum value cast to int, so it needs exactly one
			// entry per ease type, in enum order.
			Assert.Equal(Enum.GetValues(typeof(GBEaseType)).Length, GBTweenMath.EaseTypes.Length);
			foreach (GBEaseType type in Enum.GetValues(typeof(GBEaseType)))
			{
				GBTweenEase ease = GBTweenMath.EaseTypes[(int)type];
				// Each ease, called with time, start 10, change 5 and duration 2, must give 10 at
				// time 0 and 15 at time 2, within 0.001.
				Assert.True(Math.Abs(ease(0f, 10f, 5f, 2f, 0f, 0f) - 10f) < 1e-3f, type + " start");
				Assert.True(Math.Abs(ease(2f, 10f, 5f, 2f, 0f, 0f) - 15f) < 1e-3f, type + " end");
			}
			// Linear at half the duration gives the midpoint, 10 + 5 × 1/2 = 12.5; back ease-out
			// overshoots, so at 1.5 of 2 going from 0 to 1 it is above 1.
			Assert.Equal(12.5f, GBTweenMath.EaseTypes[(int)GBEaseType.Linear](1f, 10f, 5f, 2f, 0f, 0f));
			Assert.True(GBTweenMath.EaseTypes[(int)GBEaseType.BackEaseOut](1.5f, 0f, 1f, 2f, 0f, 0f) > 1f);
		}
		#endregion

		#region Coroutines and state machines
		/// <summary>
		/// Written by Steps so the test can see how far the coroutine has got; xUnit makes a new
		/// instance for each test, so it starts at 0 every time.
		/// </summary>
		private int step;

		private IEnumerator Steps()
		{
			step = 1;
			// The library's wait and Unity's own wait are both used, so the test covers each being
			// honoured inside a GBCoroutine.
			yield return new GBWaitForSeconds(1f);
			step = 2;
			yield return new WaitForSeconds(1f);
			step = 3;
		}

		[Fact]
		public void AGBCoroutineWaitsItsSecondsAndHoldsWhileItsObjectIsInactiveOrPaused()
		{
			GBMonoBehaviour owner = Built(() => Obj<GBMonoBehaviour>("Owner"));
			GBCoroutine c = owner.StartCoroutine(new GBCoroutine(Steps));
			// At 0.5 s the coroutine is inside its first one-second wait; by 1.1 s it has passed
			// it and reached step 2.
			Run(0.5f);
			Assert.Equal(1, step);
			Run(0.6f);
			Assert.Equal(2, step);

			// Deactivating the owner and, separately, pausing its coroutines must each hold the
			// second wait through two seconds; 1.2 s after resuming, step 3 is reached and the
			// coroutine reports finished.
			owner.gameObject.SetActive(false);
			Run(2f);
			Assert.Equal(2, step);
			owner.gameObject.SetActive(true);
			owner.PauseAllGBCoroutines();
			Run(2f);
			Assert.Equal(2, step);
			owner.ResumeAllGBCoroutines();
			Run(1.2f);
			Assert.Equal(3, step);
			Assert.True(c.Finished());
		}

		/// <summary>
		/// Counts its steps, asks for the next state on its third step when it has one, and keeps
		/// whatever luggage it was entered with.
		/// </summary>
		private class CountingState : GBState
		{
			private readonly string name;
			private readonly string next;
			public int Steps;
			public object Arrived;

			public CountingState(string name, string next) { this.name = name; this.next = next; }

			public override GBStartNextState DoEnable()
			{
				// Luggage is read on entry, so Arrived reflects the most recent entry.
				Arrived = Luggage;
				return null;
			}

			public override IEnumerator DoAction()
			{
				while (true)
				{
					Steps++;
					// The request is yielded before ContinueUpdate, so the handover happens on
					// step 3 itself, and the test reads exactly 3 steps from the first state.
					if (next != null && Steps == 3) yield return new GBStartNextState(next, "luggage");
					yield return GBYieldInstructions.ContinueUpdate;
				}
			}

			public override string Name() { return name; }
		}

		[Fact]
		public void AStateMachineMovesOnWhenAStateAsksAndAPausedOneDoesNotStep()
		{
			GBMonoBehaviour owner = Built(() => Obj<GBMonoBehaviour>("Owner"));
			GBStateMachine machine = new GBStateMachine(owner);
			CountingState first = (CountingState)machine.AddState(new CountingState("First", "Second"));
			CountingState second = (CountingState)machine.AddState(new CountingState("Second", null));
			// Within half a second the first state takes three steps and hands over, leaving
			// Second active with First as the previous state.
			machine.Start("First");
			Run(0.5f);
			Assert.Equal("Second", machine.ActiveStateName());
			Assert.Equal("First", machine.PrevStateName());
			Assert.Equal(3, first.Steps);

			// Paused, the second state takes no steps over half a second; once resumed, its count
			// rises again.
			machine.Pause();
			int steps = second.Steps;
			Run(0.5f);
			Assert.Equal(steps, second.Steps);
			machine.Resume();
			Run(0.5f);
			Assert.True(second.Steps > steps);

			// Steps is never reset, so on re-entry the first state counts on from 4 and never
			// meets Steps == 3 again; it stays active instead of moving on.
			machine.PushState("First");
			Run(0.2f);
			Assert.Equal("First", machine.ActiveStateName());

			// The active state entered again keeps the luggage it is given.
			machine.PushState("First", "again");
			Run(0.2f);
			Assert.Equal("again", first.Arrived);
		}
		#endregion

		#region Pools and waves
		[Fact]
		public void APoolHandsOutItsItemsClonesWhenEmptyAndTakesThemBack()
		{
			// The pool starts with a single inactive item as its child.
			GBGenericObjectPool pool = Built(() =>
			{
				GBGenericObjectPool p = Obj<GBGenericObjectPool>("Pool");
				Obj<GBGenericPooledItem>("Item", p.gameObject).gameObject.SetActive(false);
				return p;
			});
			Run(0.1f);
			// Two checkouts from one item: the second is a clone, so the source count becomes 2
			// and both handed-out items are active.
			GBGenericPooledItem a = pool.CheckoutPooledItem();
			GBGenericPooledItem b = pool.CheckoutPooledItem();
			Assert.NotSame(a, b);
			Assert.Equal(2, pool.SourceCount);
			Assert.True(a.gameObject.activeSelf && b.gameObject.activeSelf);
			// A returned item is the next one handed out.
			a.ReturnToPool();
			Assert.Same(a, pool.CheckoutPooledItem());

			// Both items are out at this point, so the pool is empty; with limits off and the
			// Error action, a further checkout must throw.
			pool.EnforceLimits = false;
			pool.EmptyAction = GBPoolEmptyAction.Error;
			Assert.Throws<Exception>(() => pool.CheckoutPooledItem());
		}

		[Fact]
		public void AFullRecyclingPoolHandsItsOldestItemToOneCallerAtATime()
		{
			GBGenericObjectPool pool = Built(() =>
			{
				GBGenericObjectPool p = Obj<GBGenericObjectPool>("Crates");
				for (int i = 0; i < 2; i++) Obj<GBGenericPooledItem>("Crate" + i, p.gameObject).gameObject.SetActive(false);
				p.EnforceLimits = false;
				p.EmptyAction = GBPoolEmptyAction.Recycle;
				return p;
			});
			// Both crates are out; with Recycle, the third checkout takes back the oldest, the
			// first crate, and hands it out again as no longer pooled, and the fourth takes the
			// second crate.
			GBGenericPooledItem a = pool.CheckoutPooledItem();
			GBGenericPooledItem b = pool.CheckoutPooledItem();
			Assert.Same(a, pool.CheckoutPooledItem());
			Assert.False(a.IsPooled());
			Assert.Same(b, pool.CheckoutPooledItem());
		}

		/// <summary>
		/// A spawn that lives 0.3 s and then deactivates itself, so a round's active count can fall
		/// back to 0.
		/// </summary>
		private class Blip : GBSpawn
		{
			public override IEnumerator UpdateSpawn()
			{
				yield return new GBWaitForSeconds(0.3f);
				DeactivateSpawn();
			}
		}

		/// <summary>
		/// A wave with no time limit and a fixed count; each spawn checks a Blip out of the pool,
		/// activates it with this wave passed in, counts it and waits 0.1 s before the next.
		/// </summary>
		private class BlipWave : GBTimedCountWave
		{
			private readonly GBSpawnPool pool;
			public int Spawned;

			public BlipWave(int count, GBSpawnPool pool, IGBCoroutineController controller) : base(UNLIMITED_TIME, count, controller) { this.pool = pool; }

			protected override IEnumerator SpawnEnemy()
			{
				pool.CheckoutPooledItem().ActivateSpawn(null, this);
				Spawned++;
				yield return new GBWaitForSeconds(0.1f);
			}
		}

		[Fact]
		public void AWaveSpawnsItsCountAndARoundEndsWhenItsWavesDo()
		{
			GBSpawnPool pool = Built(() =>
			{
				GBSpawnPool p = Obj<GBSpawnPool>("Blips");
				Obj<Blip>("Blip", p.gameObject).gameObject.SetActive(false);
				return p;
			});
			Run(0.1f);
			// The pool also serves as the coroutine controller. Wave a spawns 4 Blips, 0.1 s
			// apart; wave b spawns 2 after a half-second delay; by 2.25 s both have finished and
			// every Blip, living 0.3 s, has gone.
			BlipWave a = new BlipWave(4, pool, pool);
			BlipWave b = new BlipWave(2, pool, pool);
			b.StartDelay = 0.5f;
			GBRound round = new GBRound(pool, a, b);
			round.Start();
			Run(0.25f);
			Assert.True(round.ActiveSpawnCount > 0);
			Assert.False(round.IsFinished);
			Run(2f);
			Assert.Equal(4, a.Spawned);
			Assert.Equal(2, b.Spawned);
			Assert.True(round.IsFinished);
			Assert.Equal(0, round.ActiveSpawnCount);

			// Once stopped, a round may be paused, resumed and stopped again.
			round.Stop();
			round.Pause();
			round.Resume();
			// The test passes only if none of these four calls on a stopped round throws.
			round.Stop();
		}

		[Fact]
		public void ALineShorterThanItsSegmentGivesOnePointAtItsBegin()
		{
			GBRangedSpawnPointPool line = Built(() =>
			{
				GBRangedSpawnPointPool l = Obj<GBRangedSpawnPointPool>("Line");
				// The line runs from x = -50 to 50 at y = 10, 100 units long; a 500-unit segment
				// is longer, so the pool holds one point, placed at Begin.
				l.Begin = Obj("Begin", l.gameObject, -50f, 10f).transform;
				l.End = Obj("End", l.gameObject, 50f, 10f).transform;
				return l;
			});
			line.SetSegmentLength(500f);
			Assert.Equal(1, line.Count);
			Assert.Equal(new Vector3(-50f, 10f, 0f), line.GetNextPoint().transform.position);
		}
		#endregion

		#region Input, buttons and audio
		[Fact]
		public void APressIsLatchedForOneReaderAndAButtonFiresOnRelease()
		{
			PBButton button = Built(() =>
			{
				Camera();
				return Button("Button", null, 0f, 0f);
			});
			int fired = 0;
			button.Triggered += (s, e) => fired++;
			GBInput input = GBInput.Instance;
			Run(0.1f);
			// Pressing down over the button. A read with false leaves the press latched, the first
			// default read consumes it, and so the read after that is false.
			Host.SetMouse(320f, 480f, true);
			Host.Frame(Step);
			Assert.True(input.GetButtonDown(GBInputTypes.Fire1, false));
			Assert.True(input.GetButtonDown(GBInputTypes.Fire1));
			Assert.False(input.GetButtonDown(GBInputTypes.Fire1));
			// Held for half a second, the button is down but has not fired; it fires once on
			// release and is then up.
			Run(0.5f);
			Assert.True(button.IsDown());
			Assert.Equal(0, fired);
			Host.SetMouse(320f, 480f, false);
			Run(1f);
			Assert.Equal(1, fired);
			Assert.True(button.IsUp());

			// A disabled button ignores a tap, so the count stays at 1.
			button.Disabled = true;
			Tap(button.gameObject);
			Run(1f);
			Assert.Equal(1, fired);
		}

		[Fact]
		public void MusicStopsAtZeroVolumeAndAClipDoesNotPlayOverItself()
		{
			GBMusic music = Built(() =>
			{
				GBMusic m = Obj<GBMusic>("Music");
				m.source = m.gameObject.AddComponent<AudioSource>();
				m.source.clip = Clip("song", 60f);
				m.muteAction = GBMusicMuteAction.Stop;
				return m;
			});
			// Made with Stop as its mute action, the music is playing from the start.
			Assert.True(music.source.isPlaying);
			// Volume 0 stops the source; a volume of 2 reaches the source clamped to 1 and starts
			// it again.
			GBAudioManager.Instance.MusicVolume = 0f;
			Assert.False(music.source.isPlaying);
			GBAudioManager.Instance.MusicVolume = 2f;
			Assert.Equal(1f, music.source.volume);
			Assert.True(music.source.isPlaying);
			// Disabled and enabled again, it still follows the volume.
			music.gameObject.SetActive(false);
			music.gameObject.SetActive(true);
			GBAudioManager.Instance.MusicVolume = 0f;
			Assert.False(music.source.isPlaying);

			// Two plays in the same frame produce a single one-shot source; after 1.2 s the
			// one-second clip has ended, so a new play is playing again.
			GBAudioClip clip = new GBAudioClip(Clip("ding", 1f), music.gameObject);
			clip.Play();
			clip.Play();
			Host.Frame(Step);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.gameObject.name == "One shot audio");
			Run(1.2f);
			clip.Play();
			Assert.True(clip.IsPlaying());
		}

		[Fact]
		public void AParticleBurstPlaysNoMoreThanItsMostSoundsAFrame()
		{
			GBParticleSoundPlayer player = Built(() =>
			{
				ParticleSystem burst = Obj<ParticleSystem>("Burst");
				// At 3000 a second, two frames give well over 50 births, yet the number of audio
				// sources must equal MaxPerUpdate, the cap for one update.
				burst.emissionRate = 3000f;
				GBParticleSoundPlayer p = burst.gameObject.AddComponent<GBParticleSoundPlayer>();
				p.Type = GBParticleSoundPlayerType.Birth;
				p.Sounds = new[] { Clip("pop") };
				return p;
			});
			Host.Frame(Step);
			Host.Frame(Step);
			Assert.True(player.particleSystem.particleCount > 50);
			Assert.Equal(player.MaxPerUpdate, UnityEngine.Object.FindObjectsOfType<AudioSource>().Length);
		}

		[Fact]
		public void TheActivityIndicatorShownTwiceGivesBackTheTimeScaleItFound()
		{
			// Shown twice and hidden once, the indicator gives back the time scale of 1 it found
			// before the first show, not the 0 the first show set.
			GBNativeActivityIndicator.ShowActivityIndicator();
			GBNativeActivityIndicator.ShowActivityIndicator();
			Assert.Equal(0f, Time.timeScale);
			GBNativeActivityIndicator.HideActivityIndicator();
			Assert.Equal(1f, Time.timeScale);
		}
		#endregion

		#region Files, serializer and images
		/// <summary>
		/// A plain serializable record for the round trip; it carries its own format so each pass
		/// can check which format wrote it.
		/// </summary>
		[Serializable]
		public class Record
		{
			public string Name;
			public int Count;
			public GBEncodeFormat Format;
		}

		[Fact]
		public void TheSerializerWritesAndReadsBackEachFormat()
		{
			// Each format saves to the same path, whose Save folder is made first, and is read
			// through a fresh GBFile so nothing comes from the saving object; after the loop the
			// JSON file is still there and names the enum as text.
			foreach (GBEncodeFormat format in new[] { GBEncodeFormat.JSON, GBEncodeFormat.Binary, GBEncodeFormat.BinaryString })
			{
				GBFile<Record> file = new GBFile<Record>("Save/record", GBFileLocation.PersistentData);
				Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Save"));
				Assert.True(file.Save(new Record { Name = "eels", Count = 26, Format = format }, format), format + ": " + file.error);
				GBFile<Record> back = new GBFile<Record>("Save/record", GBFileLocation.PersistentData);
				Assert.True(back.Load(format), format + ": " + back.error);
				Assert.Equal("eels", back.data.Name);
				Assert.Equal(26, back.data.Count);
				Assert.Equal(format, back.data.Format);
			}
			Assert.Contains("\"Format\": \"JSON\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Save/record.json")));

			// A string in temp data round-trips as text; the same file read as object gives its
			// UTF-8 bytes.
			GBFile<string> text = new GBFile<string>("note.txt", GBFileLocation.TempData);
			Assert.True(text.Save("hello"));
			GBFile<string> textBack = new GBFile<string>("note.txt", GBFileLocation.TempData);
			Assert.True(textBack.Load());
			Assert.Equal("hello", textBack.data);

			// A file of any object is read as its raw bytes.
			GBFile<object> raw = new GBFile<object>("note.txt", GBFileLocation.TempData);
			Assert.True(raw.Load());
			Assert.Equal(System.Text.Encoding.UTF8.GetBytes("hello"), raw.data);
		}

		[Fact]
		public void AMissingFileReportsItsErrorAndAResourceCannotBeWritten()
		{
			// A missing file fails to load and leaves GBFileNotFoundException in error instead of
			// throwing. A path starting with Resources is placed in the Resources location, where
			// it cannot be found or saved, and the Assets location throws from the constructor.
			GBFile<Record> missing = new GBFile<Record>("nowhere/record.json", GBFileLocation.PersistentData);
			Assert.False(missing.Load());
			Assert.IsType<GBFileNotFoundException>(missing.error);
			GBFile<string> resource = new GBFile<string>("Resources/notes.txt");
			Assert.Equal(GBFileLocation.Resources, resource.location);
			Assert.False(resource.Load());
			Assert.IsType<GBFileNotFoundException>(resource.error);
			Assert.False(resource.Save("text"));
			Assert.IsType<GBFileUnsupportedPlatformException>(resource.error);
			Assert.Throws<GBFileUnsupportedPlatformException>(() => new GBFile<string>("Assets/notes.txt", GBFileLocation.Assets));
		}

		[Fact]
		public void AnImageLoadsFromAFileAddressAndAMissingOneReportsAnError()
		{
			string png = Path.Combine(Application.persistentDataPath, "photo.png");
			GBFile<Texture2D> save = new GBFile<Texture2D>("photo.png", GBFileLocation.PersistentData);
			// A 64 x 32 texture is saved as photo.png and then loaded by file address, while a
			// request for a missing name gets an error in its callback; the short run gives both
			// loads time.
			Assert.True(save.Save(new Texture2D(64, 32)));

			Texture2D image = null;
			Exception error = null;
			GBImageLoader.Instance.LoadImage("file://" + png, (t, url, e) => image = t);
			GBImageLoader.Instance.LoadImage("file://" + png + ".gone", (t, url, e) => error = e);
			Run(0.2f);
			Assert.Equal(64, image.width);
			Assert.Equal(32, image.height);
			Assert.NotNull(error);
			Texture2D cached = null;
			// A repeat request for the same address returns the same texture object, and the
			// assert directly after the call shows it arrives with no frame passing.
			GBImageLoader.Instance.LoadImage("file://" + png, (t, url, e) => cached = t);
			Assert.Same(image, cached);

			// A player's photo, let go, is loaded again from its new address when asked for.
			GBDevicePlayer inigo = new GBDevicePlayer("Inigo");
			GBPlayerImageCache.Instance.AddToCache(inigo, new Texture2D(8, 8));
			GBPlayerImageCache.Instance.DisposeImage(inigo);
			File.Copy(png, png + ".new.png");
			GBPlayerUtilities.LoadPlayerPhotoFromURL("file://" + png + ".new.png", inigo, null);
			Run(0.2f);
			Assert.Equal(64, GBPlayerImageCache.Instance.GetImage(inigo).width);
		}

		[Fact]
		public void AnImageThatFailedToLoadIsLoadedAgainWhenAskedAgain()
		{
			string png = Path.Combine(Application.persistentDataPath, "late.png");
			Exception error = null;
			// The first load fails because the file does not exist yet; once it is written, a
			// second request must try again and not hand back the failure, giving the 16-wide
			// image.
			GBImageLoader.Instance.LoadImage("file://" + png, (t, url, e) => error = e);
			Run(0.2f);
			Assert.NotNull(error);

			Assert.True(new GBFile<Texture2D>("late.png", GBFileLocation.PersistentData).Save(new Texture2D(16, 8)));
			Texture2D image = null;
			GBImageLoader.Instance.LoadImage("file://" + png, (t, url, e) => image = t);
			Run(0.2f);
			Assert.Equal(16, image.width);
			NoErrors();
		}
		#endregion

		#region Screen, layout and art selection
		[Fact]
		public void TheAspectSelectorFitsTheContentAndALayoutKeepsItsGapToTheScreenEdge()
		{
			// A wide screen crops the 320 x 480 content to its full width, 160 units high.
			Host.SetScreen(960, 480);
			GBLayout layout = null;
			Host.Build(() =>
			{
				Camera cam = Camera();
				cam.gameObject.AddComponent<GBAspectSelector>();
				layout = Obj<GBLayout>("TopBar", null, 0f, 200f);
				layout.gameObject.AddComponent<SpriteRenderer>().sprite = SteelScene.Blank(40, 40);
				layout.anchorVertical = GBLayout.VerticalAnchor.Top;
			});
			// Half of the 160 visible units gives an orthographic size of 80. The bar at y = 200
			// sits 40 below the content's top at 240, and keeping that gap against the new top at
			// 80 puts it at 40.
			Assert.Equal(80f, UnityEngine.Camera.main.orthographicSize, 1);
			Host.Frame(Step);
			Assert.Equal(40f, layout.transform.position.y, 1);
		}

		[Fact]
		public void PlacementScalingAndTheScrollingPlaneFollowTheScreen()
		{
			GameObject marker = null;
			XScaleModifayer wide = null;
			GBParalaxPlane plane = null;
			Host.Build(() =>
			{
				Camera();
				marker = Obj("Marker");
				wide = Obj<XScaleModifayer>("Wide");
				wide.gameObject.AddComponent<SpriteRenderer>().sprite = SteelScene.Blank(100, 10);
				wide.XMaxSize = 25f;
				wide.calulateStartOnly = true;
				plane = Obj<GBParalaxPlane>("Plane");
				plane.speed = 100f;
				plane.sprites = new List<GameObject>();
				for (int i = 0; i < 2; i++)
				{
					GameObject s = Obj("Sky" + i, plane.gameObject, 0f, 500f * i);
					s.AddComponent<SpriteRenderer>().sprite = SteelScene.Blank(320, 500);
					plane.sprites.Add(s);
				}
			});
			// The screen is 640 px across for 320 units, 2 px a unit, so the 32 x 48 px offset is
			// 16 x 24 units in from the upper-right corner at 160, 240, giving 144, 216.
			marker.ScreenPlacement(ScreenPosition.UpperRight, new Vector2(32f, 48f));
			Assert.Equal(new Vector3(144f, 216f, 0f), marker.transform.position);
			// A quarter of the 640 px screen is 160 px, 80 units: 0.8 of the 100-unit sprite.
			Assert.Equal(0.8f, wide.transform.localScale.x, 3);

			// After six seconds of scrolling at speed 100, the two 500-high sky sprites must still
			// be 500 apart, with at least one of them in view.
			Run(6f);
			float[] ys = { plane.sprites[0].transform.position.y, plane.sprites[1].transform.position.y };
			Assert.Equal(500f, ys[1] - ys[0], 1);
			Assert.True(plane.sprites[0].IsVisibleInCamera() || plane.sprites[1].IsVisibleInCamera());
		}

		/// <summary>A 64 x 64 atlas "Art/hud" in StreamingAssets at the preferred scale, holding a 32 x 16 "heart".</summary>
		private int WriteHudAtlas()
		{
			string assets = Path.Combine(DataFolder, "StreamingAssets");
			Directory.CreateDirectory(Path.Combine(assets, "Art"));
			Host.StreamingAssetsPath = assets;
			// The atlas description holds one frame, heart, 32 x 16 at its top-left corner.
			GBAtlasData atlas = new GBAtlasData();
			atlas.meta.size = new GBAtlasDims { w = 64, h = 64 };
			atlas.frames.Add(new GBAtlasFrame { fileName = "heart", frame = new GBAtlasFrameRect { x = 0, y = 0, w = 32, h = 16 }, sourceSize = new GBAtlasDims { w = 32, h = 16 }, spriteSourceSize = new GBAtlasFrameRect { w = 32, h = 16 } });
			// The preferred scale's index picks the file postfix and is returned, so tests check
			// pixels per unit and cache keys at that same scale.
			int scale = GBResolutionSettings.Instance.GetPreferredIndex();
			string postfix = GBResolutionSettings.Instance.GetScale(scale).Postfix;
			Assert.True(GBSerializer.Encode(atlas, Path.Combine(assets, "Art", "hud" + postfix + ".png"), GBEncodeFormat.BinaryString));
			File.WriteAllBytes(Path.Combine(assets, "Art", "hud" + postfix + ".png"), new Texture2D(64, 64).EncodeToPNG());
			return scale;
		}

		private static GBResolutionSelector Heart(GameObject parent = null)
		{
			// A resolution selector with a sprite renderer, pointing at the heart in the hud
			// atlas, placed under parent when one is given.
			GBResolutionSelector s = Obj<GBResolutionSelector>("Heart", parent);
			s.gameObject.AddComponent<SpriteRenderer>();
			s.EditorSpriteData = new GBSpriteData { basePath = "StreamingAssets/Art/hud", spriteName = "heart" };
			return s;
		}

		[Fact]
		public void ASelectorShowsTheAtlasSpriteAtTheBestScaleFromStreamingAssets()
		{
			int scale = WriteHudAtlas();
			GBResolutionSelector selector = Built(() =>
			{
				Obj<GBTextureCache>("_TextureCache");
				return Heart();
			});
			Host.Frame(Step);
			Sprite sprite = selector.GetComponent<SpriteRenderer>().sprite;
			// Atlas frames count y from the top while sprite rects count from the bottom: in a
			// 64-high atlas, a 16-high frame at y 0 sits at 64 - 0 - 16 = 48.
			Assert.Equal(new Rect(0f, 48f, 32f, 16f), sprite.rect);
			Assert.Equal(GBResolutionSettings.Instance.GetPixelsPerUnit(scale), sprite.pixelsPerUnit);
			// The cache made by the test holds exactly one texture.
			Assert.Equal(1, UnityEngine.Object.FindObjectOfType<GBTextureCache>().TextureCount());
		}

		[Fact]
		public void APreloadedPageLoadsItsArtIntoACacheMadeWhenTheSceneHasNone()
		{
			int scale = WriteHudAtlas();
			GameObject page = null;
			// No texture cache is built here; preloading the inactive page has to make one under
			// the default name and give the heart its sprite from the texture cached for this
			// scale.
			GBResolutionSelector selector = Built(() =>
			{
				page = Obj("Page");
				page.SetActive(false);
				return Heart(page);
			});
			page.Preload();
			GBTextureCache cache = UnityEngine.Object.FindObjectOfType<GBTextureCache>();
			Assert.Equal(GBTextureCache.DefaultGameObjectName, cache.name);
			Assert.Same(cache.GetTexture(selector.EditorSpriteData.GetTextureCacheKey(scale)).texture, selector.GetComponent<SpriteRenderer>().sprite.texture);
		}

		[Fact]
		public void AChildIsFoundByNameAtAnyDepthAndAMeshIsBoundedWhereItStands()
		{
			GameObject root = null, hat = null, board = null;
			Host.Build(() =>
			{
				root = Obj("Westley");
				hat = Obj("Hat", Obj("Head", root));
				board = Obj("Board", null, 100f, 50f);
				board.AddComponent<MeshFilter>().sharedMesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(20f, 10f, 0f)) };
				board.AddComponent<MeshRenderer>();
			});
			// FindChild takes either a path or a bare name found at any depth, and throws for a
			// name with no match; the mesh bounds, centred on zero, come back centred on the
			// board's position.
			Assert.Same(hat, root.FindChild("Head/Hat"));
			Assert.Same(hat, root.FindChild("Hat"));
			Assert.Throws<Exception>(() => root.FindChild("Sword"));
			Assert.Equal(new Vector3(100f, 50f, 0f), board.GetBounds().center);
		}

		[Fact]
		public void AnObjectTooBigForTheScreenShrinksUntilBothSidesFit()
		{
			// The screen is 320 x 480 units; the board overflows 80 across (a fifth) and 100 down (a sixth).
			GBGameObjectResizer board = Built(() =>
			{
				// The larger overflow sets the scale: 400 across fits 320 at 0.8, while 580 down
				// fits 480 at about 0.83, so 0.8 makes both sides fit.
				Camera().gameObject.AddComponent<GBAspectSelector>();
				GBGameObjectResizer r = Obj<GBGameObjectResizer>("Board");
				r.gameObject.AddComponent<SpriteRenderer>().sprite = SteelScene.Blank(400, 580);
				return r;
			});
			Host.Frame(Step);
			Assert.Equal(0.8f, board.transform.localScale.x, 3);
		}

		[Fact]
		public void AVerticalListSnapsToTheItemItWasScrolledTo()
		{
			GuiSlideable list = Built(() =>
			{
				GuiSlideable l = Obj<GuiSlideable>("Awards");
				l.interfaceGui = Obj("Strip", l.gameObject).transform;
				l.guiStart = Obj("Start", l.gameObject).transform;
				// The strip runs from 0 down to -400, with snapping on.
				l.guiEnd = Obj("End", l.gameObject, 0f, -400f).transform;
				l.hasSnap = true;
				return l;
			});
			Host.Frame(Step);
			// The strip placed at 130 selects index 1, and within two seconds it snaps to 100,
			// that item's position.
			list.interfaceGui.localPosition = new Vector3(0f, 130f, 0f);
			Assert.Equal(1, list.GetSelectedIndex());
			Run(2f);
			Assert.Equal(100f, list.interfaceGui.localPosition.y, 0);
		}

		[Fact]
		public void AnOverlongLabelIsCutInTheMiddleOrDownToTheSymbol()
		{
			// Each character is 1.8 units wide.
			TMPro.TextMeshPro label = Built(() => Text("Name", null));
			// Seven characters are 12.6 units, over the 9 allowed; W...y is five characters, 9
			// units, keeping the first and last letters around the ellipsis. At 3 units not even
			// one letter each side fits, so only the ellipsis is left.
			label.SetTextAndTruncate("Westley", 9f);
			Assert.Equal("W...y", label.text);
			label.SetTextAndTruncate("Westley", 3f);
			Assert.Equal("...", label.text);
		}

		[Fact]
		public void AGridSnapsAPointOnEachSideOfTheOriginToItsNearestLines()
		{
			GBGrid2D grid = Built(() => Obj<GBGrid2D>("Grid", null, 3f, 0f));
			// Grid lines lie at x = 3, 13, 23 and so on, 10 apart: 23.4 snaps to 23 and 6.8 to 10,
			// while -24 is 3 from -27 and 7 from -17, so it goes to -27, and -8 goes to -10.
			Assert.Equal(new Vector3(23f, 10f, 0f), grid.SnapToGrid(new Vector3(23.4f, 6.8f, 0f), 10f, 10f));
			Assert.Equal(new Vector3(-27f, -10f, 0f), grid.SnapToGrid(new Vector3(-24f, -8f, 0f), 10f, 10f));
		}
		#endregion
	}
}
