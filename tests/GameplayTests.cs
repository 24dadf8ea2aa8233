// A run, its hazards, its end, pause and scenery, through the example's scene.
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>Play of a run, from the menu to the result.</summary>
public class GameplayTests
{
	static GameController C { get { return TestGame.Controller; } }
	static Player P { get { return TestGame.Find<Player>(); } }
	static int Count(string line) { return Host.Lines.Count(l => l == line); }

	// A copy of the spawner's prefab at that place (a spawn at a known time).
	static T Spawn<T>(string prefab, Vector3 at) where T : Component
	{
		T c = (T)Object.Instantiate((Object)typeof(ObjectSpawner).GetField(prefab, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(TestGame.Find<ObjectSpawner>()));
		if (c is SeaObjectBase) ((SeaObjectBase)(Component)c).Init(0);
		c.transform.position = at;
		return c;
	}

	// A dolphin meets the diver and the 2 s ride runs out.
	static void Ride()
	{
		Dolphin d = Spawn<Dolphin>("dolphinPrefab", Vector3.zero);
		Host.Step();
		d.transform.position = P.transform.position;
		Host.Step();
		Assert.True(P.dolphinCaught);
		Host.Run(2.05f);
	}

	// Fish hit the diver until the shark catches it (the frame of the catch).
	static void Caught()
	{
		for (int i = 0; i < 300 && P != null; i++)
		{
			if (i % 15 == 0) Spawn<Fish>("fishPrefab", P.transform.position);
			Host.Step();
		}
		Assert.Null(P);
	}

	// Sky, light, fog, far camera and wave all show the tint.
	static void Tint(Color c)
	{
		Assert.Equal(c, Scene.Find("Sky").renderer.material.color);
		Assert.Equal(c, TestGame.Find<Light>().color);
		Assert.Equal(c, RenderSettings.fogColor);
		Assert.Equal(c, Scene.Find("Far Camera").camera.backgroundColor);
		Assert.Equal(c, Scene.Find("Wave").renderer.material.color);
	}

	/// <summary>Start fades out, diver and shark appear, fades in, music, tutorial blink, spawners.</summary>
	[Fact]
	public void StartRunFromTheMenu()
	{
		TestGame.New();
		Assert.True(Shown("Panel Menu"));
		TestGame.Click("Panel Menu/Button Start");
		Assert.True(Shown("UI Root/Fade"));
		Assert.Null(P);
		Host.Run(0.55f);
		Assert.NotNull(P);
		Assert.NotNull(TestGame.Find<Shark>());
		Assert.False(Shown("Panel Menu"));
		Assert.Null(TestGame.Find<SeaCurrent>());
		Assert.Equal(0, Count("sound InGame"));
		Host.Run(0.55f);
		Assert.False(Shown("UI Root/Fade"));
		Assert.Equal(1, Count("sound InGame"));
		Assert.NotNull(TestGame.Find<SeaCurrent>());
		bool[] lit = new bool[20];
		for (int i = 0; i < 20; i++, Host.Step()) lit[i] = Scene.Find("Sprite Tutorial").GetComponent<UISprite>().enabled;
		Assert.Contains(true, lit);
		Assert.Contains(false, lit);
		Host.Run(3.5f);
		Assert.False(Shown("Sprite Tutorial"));
	}

	/// <summary>Distance grows 1.5 m/s at rest; taps lift the diver, no taps let it sink to the floor.</summary>
	[Fact]
	public void Swim()
	{
		TestGame.New();
		TestGame.StartRun();
		float d = C.distance;
		Host.Run(1);
		Assert.Equal(d + 1.5f, C.distance, 2);
		Assert.Equal(C.distance.ToString("0.0") + " m", TestGame.Label("Panel Game/Label Distance"));
		Assert.Equal(-0.7f, P.transform.position.y, 2);
		for (int i = 0; i < 5; i++)
		{
			Host.Tap();
			Host.Step();
		}
		Assert.True(P.transform.position.y > -0.5f);
		Assert.Equal(5, Count("sound Swim"));
	}

	/// <summary>A fish scrolls in; hitting it sounds, spawns a timed effect, knocks back and blinks; the shark destroys one.</summary>
	[Fact]
	public void Obstacles()
	{
		TestGame.New();
		TestGame.StartRun();
		Host.Run(1);
		Fish fish = TestGame.Find<Fish>();
		float x = fish.transform.position.x, px = P.transform.position.x;
		Host.Step();
		Assert.True(fish.transform.position.x < x);
		fish.transform.position = P.transform.position;
		MeshRenderer body = Scene.Find("Player(Clone)/Body").GetComponent<MeshRenderer>();
		bool[] seen = new bool[6];
		for (int i = 0; i < 6; i++, Host.Step()) seen[i] = body.enabled;
		Assert.Contains(false, seen);
		Assert.Contains(true, seen);
		Assert.Equal(1, Count("sound Hit1"));
		Assert.True(fish == null);
		Assert.True(Shown("HitEffect(Clone)"));
		Host.Run(0.5f);
		Assert.False(Shown("HitEffect(Clone)"));
		Assert.True(P.transform.position.x < px - 0.2f);
		fish = Spawn<Fish>("fishPrefab", Scene.Find("Shark(Clone)/Body").transform.position + new Vector3(-0.5f, 0, 0));
		Host.Step();
		Assert.True(fish == null);
		Assert.True(Shown("HitEffect(Clone)"));
		Assert.Equal(1, Count("sound Hit1"));
	}

	/// <summary>The first current reaches the diver: "Roll", scroll speed +0.16, pushed forward.</summary>
	[Fact]
	public void SeaCurrentPushesTheDiver()
	{
		TestGame.New();
		TestGame.StartRun();
		for (int i = 0; i < 150 && Count("sound Roll") == 0; i++) Host.Step();
		Assert.Equal(1, Count("sound Roll"));
		Assert.Equal(1.56f, C.scrollSpeed, 4);
		float x = P.transform.position.x;
		Host.Run(0.1f);
		Assert.True(P.transform.position.x > x + 0.05f);
	}

	/// <summary>A dolphin ride adds 25.5 m over 2 s, the shark falls back, the dolphin leaves right.</summary>
	[Fact]
	public void DolphinRide()
	{
		TestGame.New();
		TestGame.StartRun();
		Shark shark = TestGame.Find<Shark>();
		Dolphin dolphin = Spawn<Dolphin>("dolphinPrefab", Vector3.zero);
		Host.Step();
		// A coral the dolphin meets is cleared away.
		GameObject coral = new GameObject("Reef") { tag = "Coral" };
		coral.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 1);
		coral.transform.position = dolphin.transform.position;
		Host.Step();
		Assert.True(coral == null);
		dolphin.transform.position = P.transform.position;
		float d = C.distance;
		Host.Step();
		Assert.Equal(1, Count("sound Dolphin"));
		Host.Run(1);
		Assert.True(shark.transform.position.x < -1.9f);
		Assert.True(C.distance < d + 25);
		Host.Run(1.05f);
		Assert.InRange(C.distance - d, 25.5f, 25.6f);
		float x = dolphin.transform.position.x;
		Host.Step();
		Assert.True(dolphin.transform.position.x > x);
		Host.Run(3);
		Assert.True(dolphin == null);
	}

	/// <summary>Three warnings at the diver's height, a second shark crosses and catches it; the shark eats; result.</summary>
	[Fact]
	public void SharkFriendAttack()
	{
		TestGame.New();
		TestGame.StartRun();
		for (int i = 0; i < 600 && Count("sound Warning") == 0; i++) Host.Step();
		UITexture warning = Scene.Find("Warning").GetComponent<UITexture>();
		Assert.True(warning.enabled);
		float y = P.transform.position.y;
		Assert.Equal(Camera.main.WorldToScreenPoint(P.transform.position).y, Scene.Find("UI Camera").camera.WorldToScreenPoint(warning.transform.position).y, 2);
		Host.Run(0.9f);
		Assert.Equal(3, Count("sound Warning"));
		Assert.False(warning.enabled);
		Host.Run(0.2f);
		Assert.Equal(y, TestGame.Find<SharkFriend>().transform.position.y);
		// A pause while the shark comes back holds it where it is.
		Shark shark = TestGame.Find<Shark>();
		for (int i = 0; i < 600 && !(shark.transform.position.x < -1 && shark.transform.position.z == 0); i++) Host.Step();
		TestGame.Click("Panel Game/Button Pause");
		Vector3 held = shark.transform.position;
		Host.Run(1.5f);
		Assert.Equal(held, shark.transform.position);
		Assert.True(held.x < -2);
		TestGame.Click("Panel Pause/Button Resume");
		for (int i = 0; i < 600 && !Shown("Result(Clone)"); i++) Host.Step();
		Assert.Null(P);
		Assert.Null(TestGame.Find<SharkFriend>());
		Assert.Equal(new Vector3(-0.3f, y, 0), TestGame.Find<Shark>().transform.position);
		Assert.Equal(1, Count("sound Belch"));
		Assert.Equal(1, Count("sound Jingle"));
	}

	/// <summary>Caught past 100 m: "Belch", after 4 s "Jingle" and the result; best saved, seen by a new run; review asked.</summary>
	[Fact]
	public void CaughtShowsResultAndSavesBest()
	{
		string prefs = Path.GetTempFileName();
		TestGame.New(prefs);
		TestGame.StartRun();
		for (int i = 0; i < 4; i++) Ride();
		Caught();
		float d = C.distance;
		Assert.InRange(d, 100, 110);
		Host.Run(3.9f);
		Assert.Equal(1, Count("sound Belch"));
		Assert.False(Shown("Result(Clone)"));
		Host.Run(0.2f);
		Assert.Equal(1, Count("sound Jingle"));
		Assert.Equal(d.ToString("0.0") + " m", TestGame.Label("Result(Clone)/Panel Middle/Label Score"));
		Assert.Equal(App.UI.GetGameMessage(Message.Game_msg.RANK_9), TestGame.Label("Result(Clone)/Panel Rank/Label Rank"));
		Assert.True(Shown("Result(Clone)/Sprite HighScore"));
		Assert.Equal(1, Count("native goReview"));
		TestGame.New(prefs);
		Assert.Equal(d, PlayerPrefs.GetFloat("HighScore"));
	}

	/// <summary>A worse run keeps the best, shows no new-best sprite and asks no review.</summary>
	[Fact]
	public void WorseRunKeepsTheBest()
	{
		TestGame.New();
		PlayerPrefs.SetFloat("HighScore", 150);
		TestGame.StartRun();
		Caught();
		Host.Run(4.1f);
		Assert.True(Shown("Result(Clone)"));
		Assert.False(Shown("Result(Clone)/Sprite HighScore"));
		Assert.Equal(150, PlayerPrefs.GetFloat("HighScore"));
		Assert.Equal(0, Count("native goReview"));
	}

	/// <summary>Rank titles: RANK_0 below 20 m, one more each 10 m, at most RANK_29.</summary>
	[Fact]
	public void RankTitleBounds()
	{
		TestGame.New();
		MethodInfo rank = typeof(GameController).GetMethod("GetRankTitle", BindingFlags.Instance | BindingFlags.NonPublic);
		string[] titles = new[] { 19.9f, 20f, 45f, 310f }.Select(d => (string)rank.Invoke(C, new object[] { d })).ToArray();
		Assert.Equal(new[] { Message.Game_msg.RANK_0, Message.Game_msg.RANK_1, Message.Game_msg.RANK_3, Message.Game_msg.RANK_29 }.Select(App.UI.GetGameMessage), titles);
	}

	/// <summary>Pause opens the menu and freezes distance, spawning and movers; resume goes on from there.</summary>
	[Fact]
	public void PauseFreezesPlay()
	{
		TestGame.New();
		TestGame.StartRun();
		Host.Run(1);
		TestGame.Click("Panel Game/Button Pause");
		Assert.True(Shown("Panel Pause"));
		float d = C.distance, x = TestGame.Find<SeaCurrent>().transform.position.x;
		int spawned = Object.FindObjectsOfType(typeof(SeaObjectBase)).Length;
		Host.Run(3);
		Assert.Equal(d, C.distance);
		Assert.Equal(x, TestGame.Find<SeaCurrent>().transform.position.x);
		Assert.Equal(spawned, Object.FindObjectsOfType(typeof(SeaObjectBase)).Length);
		Assert.False(TestGame.Find<Shark>().animation.isPlaying);
		Assert.False(Scene.Find("Sprite Tutorial").GetComponent<TweenScale>().enabled);
		TestGame.Click("Panel Pause/Button Resume");
		Assert.False(Shown("Panel Pause"));
		Assert.InRange(C.distance, d, d + 0.06f);
		Assert.True(TestGame.Find<Shark>().animation.isPlaying);
		Host.Run(1);
		Assert.Equal(d + 1.55f, C.distance, 2);
	}

	/// <summary>Pause is ignored before the start fade ends and after game over.</summary>
	[Fact]
	public void PauseIgnoredOutsidePlay()
	{
		TestGame.New();
		TestGame.Click("Panel Menu/Button Start");
		Host.Run(0.7f);
		TestGame.Click("Panel Game/Button Pause");
		Assert.False(Shown("Panel Pause"));
		Host.Run(0.5f);
		Caught();
		Host.Run(4.1f);
		Assert.True(Shown("Result(Clone)"));
		TestGame.Click("Panel Game/Button Pause");
		Assert.False(Shown("Panel Pause"));
		Assert.False(C.paused);
	}

	/// <summary>Utility's waits skip paused time: the shark's meal and the result wait through a pause.</summary>
	[Fact]
	public void WaitsSkipPausedTime()
	{
		TestGame.New();
		TestGame.StartRun();
		Caught();
		Host.Run(1);
		TestGame.Click("Panel Game/Button Pause");
		Host.Run(5);
		Assert.Equal(0, Count("sound Belch"));
		TestGame.Click("Panel Pause/Button Resume");
		Host.Run(2.8f);
		Assert.Equal(1, Count("sound Belch"));
		Assert.False(Shown("Result(Clone)"));
		Host.Run(0.3f);
		Assert.True(Shown("Result(Clone)"));
	}

	/// <summary>Each 50 m blends day, evening, night, day again; a new run starts at day.</summary>
	[Fact]
	public void TimeOfDay()
	{
		TestGame.New();
		TestGame.StartRun();
		Color day = new Color(0.5f, 0.8f, 1f), evening = new Color(1f, 0.6f, 0.3f);
		Color[] tints = { day, evening, new Color(0.1f, 0.1f, 0.3f), day, evening };
		Tint(day);
		for (int i = 1; i < tints.Length; i++)
		{
			Ride();
			Ride();
			Host.Run(1.1f);
			Tint(tints[i]);
		}
		Caught();
		Host.Run(4.1f);
		TestGame.Click("Result(Clone)/Panel Rank/Button Retry");
		TestGame.Click("Panel RegisterRanking/Button Cancel");
		Host.Run(0.6f);
		Tint(day);
	}

	/// <summary>Coral and fish scroll off and go, 64 wall pieces, bubbles, fog and light only while rendering, FPS box.</summary>
	[Fact]
	public void Scenery()
	{
		TestGame.New();
		RenderProbe probe = Camera.main.gameObject.AddComponent<RenderProbe>();
		Host.Run(1.5f);
		Assert.True(probe.fog);
		Assert.Equal(0.6f, probe.intensity);
		Assert.False(RenderSettings.fog);
		Assert.Equal(1, TestGame.Find<Light>().intensity);
		Assert.Contains("30.0FPS", Host.Drawn);
		GameObject coral = Scene.Find("FrontCoral(Clone)");
		Assert.StartsWith("coral", coral.GetComponent<MeshFilter>().sharedMesh.name);
		Transform walls = TestGame.Find<TrailManager>().transform, wall = walls.GetChild(40);
		Assert.Equal(64, walls.childCount);
		Assert.True(walls.Cast<Transform>().Select(t => t.localPosition.y).Distinct().Count() > 1);
		float x = coral.transform.position.x, wx = wall.localPosition.x;
		Host.Step();
		Assert.Equal(x - 1.4f / 30, coral.transform.position.x, 4);
		Assert.True(wall.localPosition.x < wx);
		TestGame.StartRun();
		Bubble bubble = TestGame.Find<Bubble>();
		float y = bubble.transform.position.y;
		Host.Step();
		Assert.True(bubble.transform.position.y > y);
		Assert.Equal(-0.5f, Scene.Find("Player(Clone)/Shadow").transform.position.y);
		Host.Run(3);
		Assert.True(coral == null);
		Assert.NotNull(Scene.Find("BGFish(Clone)"));
	}

	/// <summary>Notes what the main camera's render sees.</summary>
	class RenderProbe : MonoBehaviour
	{
		public bool fog;
		public float intensity;
		void OnPreRender() { fog = RenderSettings.fog; intensity = TestGame.Find<Light>().intensity; }
	}
}
