// The host's part of a scene file: builds the objects, prefabs and links that the game code expects,
// with the engine stand-in's objects, then loads the scene. None of the game's own work is done here.
using System.Linq;
using UnityEngine;

/// <summary>Builds the game scene as the scene file and its prefabs would hold it.</summary>
public static class Scene
{
	/// <summary>Builds and loads the scene: the menu opens through ApplicationManager.</summary>
	public static void Build()
	{
		// Clears the host before any object is made, so every object that Find and the game code
		// see afterwards comes from this build.
		Host.Clear();
		// Cameras, light and the scenery they show.
		Light light = Go("Directional Light").AddComponent<Light>();
		Camera main = Go("Main Camera", null, "MainCamera").AddComponent<Camera>();
		// For an orthographic camera this is half the view height, so the main view spans y from
		// -1.35 to 1.35 around the camera.
		main.orthographicSize = 1.35f;
		// At z -10 the camera sits in front of everything built at z 0.
		main.transform.position = new Vector3(0, 0, -10);
		main.gameObject.AddComponent<FogLayer>();
		LightIntensityChanger lic = main.gameObject.AddComponent<LightIntensityChanger>();
		// Host.Set fills a component's field by its name as a string, so each such string here
		// must match the field's name exactly and must follow any rename.
		Host.Set(lic, "targetLight", light);
		Host.Set(lic, "intensity", 0.6f);
		Camera far = Go("Far Camera").AddComponent<Camera>();
		far.gameObject.AddComponent<HFovSetting>();
		// The "UICamera" tag set through Go's third argument lets this camera be looked up by tag.
		// Its orthographic size of 1 gives a view height of 2 units.
		Go("UI Camera", null, "UICamera").AddComponent<Camera>().orthographicSize = 1;
		GameObject sky = Go("Sky");
		sky.AddComponent<MeshRenderer>();
		GameObject wave = Go("Wave");
		wave.AddComponent<MeshRenderer>();
		// The diver is held 0.6 above the ground's origin, just clear of its top.
		GameObject ground = Go("Ground", null, "Ground");
		ground.transform.position = new Vector3(0, -1.3f, 0);
		// A box 1.1 high centred on the ground's origin has its top at -1.3 + 0.55 = -0.75 in
		// world space.
		Box(ground, Vector3.zero, new Vector3(20, 1.1f, 2));

		// Application, sound and UI.
		Go("ApplicationManager").AddComponent<ApplicationManager>();
		SoundManager sound = Go("SoundManager").AddComponent<SoundManager>();
		// Each name becomes an AudioClip carrying only that name, and the order sets each clip's
		// index in m_Clips: "InGame" is 0 and "Jingle" is 7.
		Host.Set(sound, "m_Clips", new[] { "InGame", "Swim", "Hit1", "Roll", "Dolphin", "Warning", "Belch", "Jingle" }
			.Select(n => new AudioClip { name = n }).ToArray());
		// The UI is built before the game controller, and every UI panel starts inactive.
		BuildUI();

		// Game controller, spawners and their prefabs.
		GameObject gc = Go("GameController");
		GameController controller = gc.AddComponent<GameController>();
		ObjectSpawner spawner = gc.AddComponent<ObjectSpawner>();
		ColorChanger colors = gc.AddComponent<ColorChanger>();
		// The spawner and color changer sit on the same GameObject as the controller, and these
		// links tell the controller which instances to use.
		Host.Set(controller, "objectSpawner", spawner);
		Host.Set(controller, "colorChanger", colors);
		Host.Set(controller, "playerPrefab", PlayerPrefab());
		Host.Set(controller, "sharkPrefab", SharkPrefab());
		GameObject hit = Go("HitEffect");
		// The hit effect's DestroyTimer is given 0.5 before the object becomes a prefab, so every
		// copy made from it carries that time.
		Host.Set(hit.AddComponent<DestroyTimer>(), "time", 0.5f);
		Host.Set(controller, "hitEffectPrefab", Host.Prefab(hit));
		// The GameObject becomes a prefab first. The Item component is then added to the returned
		// object, and that object is what gets stored.
		Host.Set(spawner, "itemPrefab", Host.Prefab(Go("Item")).AddComponent<Item>().gameObject);
		// SeaObject gives each prefab a tagged box of the stated size. Four obstacle kinds share
		// the "Obstacle" tag, while the current gets its own tag and a box 0.3 wide and 3 high.
		Host.Set(spawner, "echinoideaPrefab", SeaObject<Echinoidea>("Echinoidea", "Obstacle", new Vector3(0.15f, 0.15f, 1)));
		Host.Set(spawner, "squidPrefab", SeaObject<Squid>("Squid", "Obstacle", new Vector3(0.15f, 0.2f, 1)));
		Host.Set(spawner, "fishPrefab", SeaObject<Fish>("Fish", "Obstacle", new Vector3(0.15f, 0.1f, 1)));
		Host.Set(spawner, "surfaceFishPrefab", SeaObject<SurfaceFish>("SurfaceFish", "Obstacle", new Vector3(0.15f, 0.1f, 1)));
		Host.Set(spawner, "seaCurrentPrefab", SeaObject<SeaCurrent>("SeaCurrent", "SeaCurrent", new Vector3(0.3f, 3, 1)));
		GameObject friend = Go("SharkFriend");
		// Only the "Head" child has a collider and the "SharkHead" tag. The SharkFriend root has
		// neither.
		Box(Go("Head", friend.transform, "SharkHead"), Vector3.zero, new Vector3(0.3f, 0.2f, 1));
		Host.Set(spawner, "sharkFriendPrefab", Host.Prefab(friend.AddComponent<SharkFriend>()));
		GameObject dolphin = Go("Dolphin", null, "Dolphin");
		Clips(dolphin, "Swim");
		// Box returns the collider it adds, so the Dolphin's colliders array holds the dolphin's
		// own box.
		Host.Set(dolphin.AddComponent<Dolphin>(), "colliders", new Collider[] { Box(dolphin, Vector3.zero, new Vector3(0.3f, 0.15f, 1)) });
		Host.Set(spawner, "dolphinPrefab", Host.Prefab(dolphin.GetComponent<Dolphin>()));
		Host.Set(colors, "skyObject", sky);
		Host.Set(colors, "light", light);
		Host.Set(colors, "farCamera", far);
		Host.Set(colors, "wave", wave);
		// Each time of day uses a single tint for all four of its colour fields. For i = 1 this
		// sets eveningSkyColor, eveningLightColor, eveningFogColor and eveningBackgroundColor, all
		// to (1, 0.6, 0.3).
		string[] times = { "day", "evening", "night" };
		Color[] tints = { new Color(0.5f, 0.8f, 1f), new Color(1f, 0.6f, 0.3f), new Color(0.1f, 0.1f, 0.3f) };
		for (int i = 0; i < 3; i++)
			foreach (string part in new[] { "SkyColor", "LightColor", "FogColor", "BackgroundColor" })
				Host.Set(colors, times[i] + part, tints[i]);

		// Scenery.
		BackgroundObjectSpawner background = Go("BackgroundObjectSpawner").AddComponent<BackgroundObjectSpawner>();
		// The two coral prefabs differ only in name and in the id given to their
		// RandomMeshChanger.
		Host.Set(background, "coralPrefab", CoralPrefab("Coral", 0));
		Host.Set(background, "frontCoralPrefab", CoralPrefab("FrontCoral", 1));
		GameObject bgFish = Go("BGFish");
		Host.Set(bgFish.AddComponent<BGFish>(), "mesh", Go("Mesh", bgFish.transform));
		// BGFish and BackgroundObject share one GameObject, and the prefab is made from it after
		// BGFish's mesh link is set.
		Host.Set(background, "fishPrefab", Host.Prefab(bgFish.AddComponent<BackgroundObject>()));
		GameObject wallSet = Go("WallSet");
		WallSet walls = wallSet.AddComponent<WallSet>();
		// Each string is used twice, once as the wall object's name and once as the WallSet field
		// that receives that wall's Wall component.
		foreach (string w in new[] { "topWall", "bottomWall" })
		{
			GameObject wall = Go(w, wallSet.transform);
			Host.Set(wall.AddComponent<Wall>(), "Coral", Go("Coral", wall.transform));
			Host.Set(walls, w, wall.GetComponent<Wall>());
		}
		// The WallSet becomes a prefab only after both walls and their "Coral" children are
		// attached under it, so each copy holds the full set.
		Host.Set(Go("TrailManager").AddComponent<TrailManager>(), "wallPrefab", Host.Prefab(wallSet));
		Go("DrawFPS").AddComponent<DrawFPS>();
		// Loading comes last, once every object and link above exists.
		Host.Load();
	}

	static void BuildUI()
	{
		GameObject root = Go("UI Root");
		UIManager ui = root.AddComponent<UIManager>();

		// Panel stores the new UIGame in UIManager's m_Game field and leaves the panel inactive.
		GameObject game = Panel("Panel Game", root, ui, "m_Game", typeof(UIGame));
		Host.Set(game.GetComponent<UIGame>(), "m_DistanceLabel", Go("Label Distance", game.transform).AddComponent<UILabel>());
		GameObject tutorial = Go("Sprite Tutorial", game.transform);
		Host.Set(game.GetComponent<UIGame>(), "m_TutorialSprite", tutorial.AddComponent<UISprite>());
		// TweenController and TweenScale sit on the tutorial sprite itself, which starts inactive.
		Host.Set(tutorial.AddComponent<TweenController>(), "tween", tutorial.AddComponent<TweenScale>());
		tutorial.SetActive(false);
		// With no parent given, the button becomes a child of its target panel, and a press sends
		// "OnPushPause" to that panel.
		Button("Button Pause", game, "OnPushPause");

		Button("Button Resume", Panel("Panel Pause", root, ui, "m_PauseMenu", typeof(UIPauseMenu)), "OnPushResume");

		GameObject sns = Panel("Panel SNS", root, ui, "m_SNSMenu", typeof(UISNS));
		GameObject scale = Go("Scale", sns.transform);
		Host.Set(sns.GetComponent<UISNS>(), "m_ScaleObject", scale);
		foreach (string b in new[] { "Twitter", "Line", "Facebook", "GooglePlus" })
			Host.Set(sns.GetComponent<UISNS>(), "m_" + b + "Button", Button("Button " + b, sns, "OnPush" + b, scale.transform));
		Button("Button Close", sns, "OnPushClose", scale.transform);

		GameObject entry = Panel("Panel RegisterRanking", root, ui, "m_RegisterRanking", typeof(UIRegisterRanking));
		GameObject input = Go("Input Name", entry.transform);
		Host.Set(input.AddComponent<UIInput>(), "label", Go("Label", input.transform).AddComponent<UILabel>());
		Host.Set(entry.GetComponent<UIRegisterRanking>(), "m_UIInput", input.GetComponent<UIInput>());
		GameObject alert = Go("Name Alert", entry.transform);
		// The OK button's target is the ranking panel, though it sits under the alert.
		Button("Button Alert OK", entry, "OnPushNameAlertOKButton", alert.transform);
		// The alert is switched off only after its button is built under it, so the button starts
		// hidden with it.
		alert.SetActive(false);
		Host.Set(entry.GetComponent<UIRegisterRanking>(), "m_NameAlert", alert);
		Button("Button OK", entry, "OnPushOKButton");
		Button("Button Cancel", entry, "OnPushCancelButton");
		Button("Button Privacy", entry, "OnPushPrivacyPlicy");

		GameObject gplus = Panel("Panel GooglePlus", root, ui, "m_GooglePlus", typeof(UIGooglePlus));
		Button("Button Share", gplus, "OnPushShare");
		Button("Button Close", gplus, "OnPushClose");

		GameObject menu = Panel("Panel Menu", root, ui, "m_Menu", typeof(UIMenu));
		Button("Button Start", menu, "OnPushStart");
		Button("Button SNS", menu, "OnPushSNS");

		GameObject privacy = Panel("Panel PrivacyPolicy", root, ui, "m_PrivacyPolicy", typeof(UIPrivacyPolicy));
		// This close button carries no function name. Its UIButtonMessage is stored in
		// UIPrivacyPolicy's m_CloseButton field.
		Host.Set(privacy.GetComponent<UIPrivacyPolicy>(), "m_CloseButton", Button("Button Close", privacy, null).GetComponent<UIButtonMessage>());

		GameObject fade = Go("Fade", root.transform);
		Host.Set(ui, "m_Fade", fade.AddComponent<UITexture>());
		fade.SetActive(false);
		// The "Warning" object stays active with its tag, unlike the faded "Fade" texture.
		Go("Warning", root.transform, "Warning").AddComponent<UITexture>();
		Host.Set(ui, "m_ResultPrefab", ResultPrefab());
	}

	// The result screen prefab with every path UIResultClear and UIResultAds look up.
	static UIResultClear ResultPrefab()
	{
		GameObject result = Go("Result");
		UIResultClear clear = result.AddComponent<UIResultClear>();
		// The result buttons pass a null function name and target the result root, while each sits
		// under its own panel.
		Button("Button SNS", result, null, Go("Panel Background", result.transform).transform);
		Transform star = Go("Panel Star", result.transform).transform;
		foreach (string b in new[] { "Button StageSelect Icon", "Button Retry Icon", "Button Next Icon" }) Button(b, result, null, star);
		foreach (string s in new[] { "Left", "Center", "Right" })
			foreach (string icon in new[] { "nostar", "star" }) Go(s + " Sprite (icon_" + icon + ")", star).AddComponent<UISprite>();
		Transform rank = Go("Panel Rank", result.transform).transform;
		// A copy of this prefab yields the path "Result(Clone)/Panel Rank/Label Rank", which the
		// tests read.
		Go("Label Rank", rank).AddComponent<UILabel>();
		foreach (string b in new[] { "Button Title", "Button Retry", "Button Line" }) Button(b, result, null, rank);
		Go("Label Score", Go("Panel Middle", result.transform).transform).AddComponent<UILabel>();
		Host.Set(clear, "m_HighScoreSprite", Go("Sprite HighScore", result.transform).AddComponent<UISprite>());

		GameObject ads = Go("Panel Ads", result.transform);
		UIResultAds resultAds = ads.AddComponent<UIResultAds>();
		// Only the background's scale, 300 by 400, is set.
		Go("Sprite (BackGround)", ads.transform).transform.localScale = new Vector3(300, 400, 1);
		// The link is a separate root object with no target. It is made into its own prefab for
		// UIResultAds to copy.
		GameObject link = Go("Ads Link");
		link.AddComponent<UITexture>();
		link.AddComponent<TweenScale>();
		link.AddComponent<UIButtonMessage>().functionName = "OnButtonPressed";
		Go("Title", link.transform).AddComponent<TextMesh>();
		Host.Set(resultAds, "m_LinkButtonPrefab", Host.Prefab(link));
		Host.Set(resultAds, "m_IconSize", new Vector2(100, 100));
		// The clear component is returned as a prefab, so the result screen with all its children
		// stays one prefab.
		return Host.Prefab(clear);
	}

	static Player PlayerPrefab()
	{
		GameObject go = Go("Player", null, "Player");
		Player player = go.AddComponent<Player>();
		Clips(go, "Roll");
		Box(go, Vector3.zero, new Vector3(0.1f, 0.1f, 1));
		// Each child gets its own Animation holding a clip with the child's name, and that
		// Animation is stored in the matching field, such as "arm" into armAnimation.
		foreach (string a in new[] { "arm", "leg", "sweat", "roll" })
			Host.Set(player, a + "Animation", Clips(Go(a, go.transform), a));
		Host.Set(player, "renderers", new[] { Go("Body", go.transform).AddComponent<MeshRenderer>(), Go("Head", go.transform).AddComponent<MeshRenderer>() });
		Go("Shadow", go.transform).AddComponent<Shadow>();
		GameObject bubble = Go("Bubble");
		bubble.AddComponent<Bubble>();
		// The bubble is a root object of its own and becomes a separate prefab rather than a child
		// of the player.
		Host.Set(player, "bubblePrefab", Host.Prefab(bubble));
		Host.Set(player, "defaultBubblePosition", new Vector3(0.05f, 0.05f, 0));
		return Host.Prefab(player);
	}

	static Shark SharkPrefab()
	{
		GameObject go = Go("Shark");
		Shark shark = go.AddComponent<Shark>();
		Host.Set(go.AddComponent<AnimationController>(), "animation", Clips(go, "Swim"));
		// The jaws reach to 0.35 behind the diver's start, so two knock-backs in a row are caught.
		GameObject body = Go("Body", go.transform, "Shark");
		// With the centre at -0.5, the 0.3-wide box spans x from -0.65 to -0.35 relative to the
		// shark.
		Box(body, new Vector3(-0.5f, 0, 0), new Vector3(0.3f, 0.3f, 1));
		body.AddComponent<HitSendMessage>();
		GameObject eat = Go("Eat", go.transform);
		// The "Eat" object starts inactive.
		eat.SetActive(false);
		Host.Set(shark, "eat", eat);
		Host.Set(shark, "openMouthObject", Go("Mouth Open", go.transform));
		Host.Set(shark, "closeMouthObject", Go("Mouth Close", go.transform));
		return Host.Prefab(shark);
	}

	static SeaObjectBase SeaObject<T>(string name, string tag, Vector3 size) where T : SeaObjectBase
	{
		GameObject go = Go(name, null, tag);
		Box(go, Vector3.zero, size);
		go.AddComponent<ScrollHelper>();
		// The returned prefab is typed as SeaObjectBase whatever T is, so one spawner field type
		// takes all kinds.
		return Host.Prefab(go.AddComponent<T>());
	}

	static GameObject CoralPrefab(string name, int id)
	{
		GameObject go = Go(name);
		Host.Set(go.AddComponent<Coral>(), "mesh", Go("Mesh", go.transform));
		go.AddComponent<BackgroundObject>();
		go.AddComponent<MeshFilter>();
		RandomMeshChanger changer = go.AddComponent<RandomMeshChanger>();
		Host.Set(changer, "id", id);
		// The id and these mesh lists are the only things that vary a coral's look, and the meshes
		// carry only names.
		Host.Set(changer, "meshes", new[] { new Mesh { name = "coral0" }, new Mesh { name = "coral1" } });
		Host.Set(changer, "extraMeshes", new[] { new Mesh { name = "coralExtra" } });
		return Host.Prefab(go);
	}

	static GameObject Panel(string name, GameObject root, UIManager ui, string field, System.Type type)
	{
		GameObject go = Go(name, root.transform);
		// The component's type is chosen at run time and stored before the panel is deactivated,
		// so every panel starts hidden but is already linked.
		Host.Set(ui, field, go.AddComponent(type));
		go.SetActive(false);
		return go;
	}

	static GameObject Button(string name, GameObject target, string function, Transform parent = null)
	{
		// A button is placed under its target unless another parent is given.
		GameObject go = Go(name, parent ?? target.transform);
		UIButtonMessage button = go.AddComponent<UIButtonMessage>();
		button.target = target;
		button.functionName = function;
		return go;
	}

	static Animation Clips(GameObject go, string clip)
	{
		Animation animation = go.AddComponent<Animation>();
		animation.AddClip(clip);
		return animation;
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		return box;
	}

	static GameObject Go(string name, Transform parent = null, string tag = "Untagged")
	{
		// Objects are untagged and at the root unless a tag or parent is passed.
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		return go;
	}

	/// <summary>The active scene object at that path ("A/B") or with that name, or null.</summary>
	public static GameObject Find(string path)
	{
		foreach (GameObject go in Host.Objects)
			if (go.activeInHierarchy && (Path(go) == path || Path(go).EndsWith("/" + path))) return go;
		return null;
	}

	/// <summary>The object's path of names from its root.</summary>
	public static string Path(GameObject go)
	{
		Transform p = go.transform.parent;
		// Casting to object forces a plain reference check, bypassing any overloaded == on
		// Transform. A "Hand" under "Hero" gives "Hero/Hand".
		return (object)p == null ? go.name : Path(p.gameObject) + "/" + go.name;
	}
}
