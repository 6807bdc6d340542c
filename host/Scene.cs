// The game's scene, built in code: its objects, components and inspector values.
using System.Linq;
using UnityEngine;
using B = ButtonController.ButtonType;

public static partial class Host
{
	#region Parts
	/// <summary>
	/// Sets the local position after parenting, so x, y and z are relative to the parent. The
	/// active state is applied last.
	/// </summary>
	static GameObject Go(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
		{
			g.transform.parent = parent.transform;
		}
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// The alpha tints a white colour. With box set, a BoxCollider2D is added, which Host.Tap needs
	/// in order to hit the object.
	/// </summary>
	static GameObject Pic(string name, GameObject parent, float x, float y, float z, Sprite sprite, bool box = false, float alpha = 1f)
	{
		GameObject g = Go(name, parent, x, y, z);
		SpriteRenderer r = g.AddComponent<SpriteRenderer>();
		r.sprite = sprite;
		r.color = new Color(1, 1, 1, alpha);
		if (box)
		{
			g.AddComponent<BoxCollider2D>();
		}
		return g;
	}

	/// <summary>
	/// Builds a full-screen sprite 17.78 by 10, a 16:9 shape, named after the object and placed at
	/// the parent's origin.
	/// </summary>
	static GameObject Cover(string name, GameObject parent, float z, bool box = false, float alpha = 1f)
	{
		return Pic(name, parent, 0, 0, z, S(name, 17.78f, 10), box, alpha);
	}

	/// <summary>
	/// The object is named after the type, for example "Play", and its sprite is "PlayButton", a
	/// square of side size. It always has a collider, so taps can reach it.
	/// </summary>
	static ButtonController Btn(B type, GameObject parent, float x, float y, float z = 0, float size = 1.5f)
	{
		GameObject g = Pic(type.ToString(), parent, x, y, z, S(type + "Button", size, size), true);
		ButtonController b = g.AddComponent<ButtonController>();
		b.Type = type;
		return b;
	}

	static void Scale(GameObject g, float scale)
	{
		g.transform.localScale = new Vector3(scale, scale, 1);
	}

	static ParticleSystem Fx(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		return Go(name, parent, x, y, z).AddComponent<ParticleSystem>();
	}

	static AudioSource Source(string name, GameObject parent)
	{
		return Go(name, parent).AddComponent<AudioSource>();
	}

	static GameObject Tagged(GameObject g, string tag, int layer)
	{
		g.tag = tag;
		g.layer = layer;
		return g;
	}

	/// <summary>
	/// Clouds sit at z 5 behind most things and have a collider. The speed goes to TouchebleObj.
	/// </summary>
	static GameObject Cloud(GameObject parent, float x, float y, float speed)
	{
		GameObject g = Pic("Cloud", parent, x, y, 5, S("Cloud", 2.5f, 1.2f), true);
		g.AddComponent<TouchebleObj>().Speed = speed;
		g.AddComponent<CloudLevitateScr>();
		return g;
	}

	/// <summary>
	/// Builds six points: the first at start, the rest at dir*(3i-9). For start -11 they are -11,
	/// -6, -3, 0, 3, 6. For start 11 they are 11, 6, 3, 0, -3, -6.
	/// </summary>
	static Transform[] Path(GameObject parent, float start, float y)
	{
		float dir = start < 0 ? 1 : -1;
		return Enumerable.Range(0, 6).Select(i => Go("Point", parent, i == 0 ? start : dir * (3 * i - 9), y).transform).ToArray();
	}
	#endregion

	#region Scene
	static void Scene()
	{
		// Every manager component lives on its own child of the "Managers" root.
		GameObject m = Go("Managers", null);
		GameManager gm = Go("GameManager", m).AddComponent<GameManager>();
		InputManager im = Go("InputManager", m).AddComponent<InputManager>();
		GameLogic gl = Go("GameLogic", m).AddComponent<GameLogic>();
		GameLevels lv = Go("GameLevels", m).AddComponent<GameLevels>();
		Train tr = Go("Train", m).AddComponent<Train>();
		Archer ar = Go("Archer", m).AddComponent<Archer>();
		MenuController mc = Go("MenuController", m).AddComponent<MenuController>();
		PlaygroundController pc = Go("PlaygroundController", m).AddComponent<PlaygroundController>();
		SplashController sc = Go("SplashController", m).AddComponent<SplashController>();
		LangManager lm = Go("LangManager", m).AddComponent<LangManager>();
		RateMeDialog rd = Go("RateMeDialog", m).AddComponent<RateMeDialog>();
		Go("BillingManager", m).AddComponent<BillingManager>();
		Go("ManagerGoogle", m).AddComponent<ManagerGoogle>();
		AdmobManager ad = Go("AdmobManager", m).AddComponent<AdmobManager>();
		ad.BannerAdType = AdmobAd.BannerAdType.Universal_Banner_320x50;
		ad.BannerAdPosition = AdmobAd.AdLayout.Bottom_Centered;
		ad.debug = false;
		Go("Languages", m).AddComponent<Languages>();
		Go("LanguageAudio", m).AddComponent<LanguageAudio>();

		// The camera sits at z -10 with the "MainCamera" tag. Camera.main finds it by that tag,
		// and Host's Shown and Press rely on Camera.main.
		GameObject cam = Tagged(Go("MainCamera", null, 0, 0, -10), "MainCamera", 0);
		cam.AddComponent<Camera>();
		gl.MainCameraSource = cam.AddComponent<AudioSource>();
		gl.GameSceneSource = Source("GameSceneSource", m);
		gl.GameSoundsSource = Source("GameSoundsSource", m);
		gl.GameTascksSource = Source("GameTascksSource", m);
		gl.PlayersSongSource = Source("PlayersSongSource", m);
		tr.TrainSource = Source("TrainSource", m);
		lv.VoiceSource = Source("VoiceSource", m);

		// FadeScreen has no parent and sits at z -9, close in front of the camera. It starts
		// opaque black.
		gm.fadeScreen = Cover("FadeScreen", null, -9);
		gm.fadeScreen.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
		// 1 << 9 is 512. The touch mask covers every layer except 9, and the balloon mask covers
		// only layer 9, where the balloons and the Finish objects are.
		im.touchInputMask = ~(1 << 9);
		im.baloonsInputMask = 1 << 9;
		// Empty starts inactive, tagged "Finish" on layer 9, with a half-unit square collider.
		im.Empty = Tagged(Go("Empty", null, 0, 0, 0, false), "Finish", 9);
		im.Empty.AddComponent<EmptyObj>();
		im.Empty.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);

		// These are the four screen roots at the world origin, each handed to its controller's
		// self field.
		GameObject menu = mc.self = Go("Menu", null);
		GameObject play = pc.self = Go("Playground", null);
		GameObject splash = sc.self = Go("Splash", null);
		GameObject lang = lm.self = Go("LangMenu", null);
		Cover("SplashScreen", splash, 1);

		// Art must run before the sections below, because they read sprites that Art sets:
		// tr.Cabbin, tr.trainhedder, tr.Cabbins[0] and gl.Wave.
		Art(gl, lv, tr, mc, lm);

		#region Prefabs
		// The root is inactive, so every template under it is hidden and is left out of Host.List.
		GameObject prefabs = Go("Prefabs", null, 0, 0, 0, false);
		gl.ItemPrefab = Go("Picture", prefabs);
		// The item template starts fully transparent. Its 1.2 by 1.2 collider matches S's default
		// sprite size.
		gl.ItemPrefab.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		gl.ItemPrefab.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
		gl.ItemPrefab.AddComponent<ItemRef>();
		tr.VagonPref = Go("Vagon", prefabs);
		tr.VagonPref.AddComponent<Animator>();
		Pic("front", Go("Cabbin", tr.VagonPref), 0, 0, 0, tr.Cabbin);
		tr.TrainHead = Pic("TrainHead", prefabs, 0, 0, 0, tr.trainhedder, true);
		tr.TrainHead.AddComponent<TrainHeader>();
		Fx("Smoke", tr.TrainHead, 1, 1.2f);
		Fx("Smoke1", tr.TrainHead, 1, 1.2f);
		lm.LangPrefab = Pic("LangIcon", prefabs, 0, 0, 0, S("LangIcon", 1.5f, 1.5f), true);
		lm.LangPrefab.AddComponent<LangPlatform>();
		// Builds one balloon template per colour on layer 9. A gravity scale of -1 makes them
		// rise, and the Center child sits 0.3 below.
		gl.BalloonPrefabs = new[] { "Red", "Blue", "Green" }.Select(c =>
		{
			GameObject b = Pic("Balloon", prefabs, 0, 0, 0, S("Balloon" + c, 0.8f, 1.1f), true);
			b.layer = 9;
			b.AddComponent<Rigidbody2D>().gravityScale = -1;
			b.AddComponent<ParticleEmitter>();
			b.AddComponent<BalloonCenter>().Center = Go("Center", b, 0, -0.3f).transform;
			return b;
		}).ToArray();
		gl.Finger = Pic("Finger", prefabs, 0, 0, -1.5f, S("Finger", 0.8f, 1));
		gl.Finger.AddComponent<Animator>();
		#endregion

		#region Menu
		Cover("MenuBackground", menu, 10);
		mc.Label = Pic("Label", menu, 0, 6, 0, S("Label", 6, 2));
		mc.Butn = Btn(B.Play, menu, 0, -0.8f, 0, 2.5f);
		mc.PlayBnt = mc.Butn.gameObject;
		mc.PlayBnt.AddComponent<Animator>().enabled = false;
		mc.PurchBtn = Btn(B.Purchase, menu, -6.5f, -1.5f).gameObject;
		mc.SettingBtn = Btn(B.Settings, menu, 7.6f, 4).gameObject;
		mc.RateBtn = Btn(B.Rate, menu, -7.6f, 4, 0, 0.8f).gameObject;
		// These five menu objects start at scale 0.
		foreach (GameObject g in new[] { mc.Label, mc.PlayBnt, mc.PurchBtn, mc.SettingBtn, mc.RateBtn })
		{
			Scale(g, 0);
		}
		Pic("AddTeachWords", menu, 6.5f, -1.5f, 0, S("AddTeachWords", 1.5f, 1.5f), true).AddComponent<AddTeachWords>();
		// Starts at y 6.72, the same y that MoveSettings slides the table back to. On screen its y
		// is 0.
		gl.SettingsTable = Go("SettingsTable", menu, 0, 6.72f, 3.44f);
		Pic("SettingsPanel", gl.SettingsTable, 0, 0, 0.1f, S("SettingsPanel", 9, 3.5f));
		mc.Music = Btn(B.Music, gl.SettingsTable, -3, 0, -0.1f);
		Btn(B.Language, gl.SettingsTable, 3, 0, -0.1f);
		// The mask is transparent and inactive at z 3.6, just behind the settings table at z 3.44.
		gl.FadeMask = Cover("FadeMask", menu, 3.6f, false, 0);
		gl.FadeMask.SetActive(false);
		mc.Clouds.Add(Cloud(menu, -5, 3.8f, 0.3f));
		mc.Clouds.Add(Cloud(menu, 3, 3.3f, -0.2f));
		mc.MenuTrain = Go("MenuTrain", menu, -12, -3.6f, 2);
		Pic("MenuLocomotive", mc.MenuTrain, 0, 0, 0, S("MenuLocomotive", 4.5f, 2));
		// The menu wagon shows the first of the three cabin sprites, the red one.
		mc.Vagon = Pic("MenuVagon", mc.MenuTrain, -4.25f, 0, 0, tr.Cabbins[0]).GetComponent<SpriteRenderer>();
		mc.Smoke = Fx("Smoke", mc.MenuTrain, 0.8f, 1.2f);
		#endregion

		#region Playground
		Cover("PlayBackground", play, 10);
		GameObject gui = gl.GuiObj = Go("Gui", play);
		// The pause button sits at z -3, in front of the pause table and the fade mask.
		lv.PauseBtn = Btn(B.Pause, gui, 8, 4.2f, -3, 1.2f);
		gl.MusicBtn = Btn(B.Music, gui, 6.4f, 4.2f, 0, 1.2f);
		lv.BtnLeft = Btn(B.Left, gui, -8, -4.3f, 0, 1.1f);
		lv.BtnRight = Btn(B.Right, gui, 8, -4.3f, 0, 1.1f);
		// Nine dots one unit apart, from x -4 to 4, each at scale 0.1, with Level values 1 through
		// 9.
		for (int i = 0; i < 9; i++)
		{
			GameObject dot = Pic("Dot", gui, i - 4, 3.2f, 0, S("Dot", 0.8f, 0.8f));
			Scale(dot, 0.1f);
			DotScript d = dot.AddComponent<DotScript>();
			d.Level = i + 1;
			lv.Dots.Add(d);
		}
		gl.ButtonSpeak = Btn(B.Speak, play, -5.6f, 4.2f, 0, 1.2f).gameObject;
		gl.BufferScore = Go("BufferScore", play);
		// When SetAlignment runs, the score buffer moves to the screen's left edge plus 1.3 at y
		// offset 4.2. Its z is kept.
		Alignment align = gl.BufferScore.AddComponent<Alignment>();
		align.anchor = Alignment.Anchor.Left;
		align.xOffset = 1.3f;
		align.yOffset = 4.2f;
		gl.ButtonScore = Pic("Score", gl.BufferScore, 0, 0, 0, S("Score", 2, 1.2f), true);
		gl.ButtonScore.AddComponent<ScooreTouch>();
		gl.ScoreAnim = gl.ButtonScore.AddComponent<Animator>();
		// The score text sits at z -0.1, so it draws in front of the score sprite.
		gl.ScoreText = Go("ScoreText", gl.ButtonScore, 0, 0, -0.1f).AddComponent<TextMesh>();
		gl.ScoreText.text = "0";
		gl.Stars = Fx("Stars", play, -7.6f, 4.2f, -0.2f);
		Particle part = gl.Stars.gameObject.AddComponent<Particle>();
		part.sortingLayerName = "UI";
		part.sortingOrder = 2;
		// The hint starts with no sprite and an alpha of 0.
		gl.Hint = Pic("Hint", play, -6.3f, 1.4f, 0, null, false, 0);
		Scale(gl.Hint, 1.5f);
		gl.PointerFinger = Pic("PointerFinger", play, -5.5f, 0.6f, -0.1f, S("Pointer", 0.8f, 0.8f));
		gl.PointerFinger.SetActive(false);
		gl.AnimHintPointer = gl.PointerFinger.AddComponent<Animator>();
		// Both trains start at x -14, beyond the left edge of the 17.78-wide backgrounds, and
		// share the same z.
		tr.train = Go("Train1", play, -14, -2, -0.13f);
		tr.train1 = Go("Train2", play, -14, -2, -0.13f);
		tr.VagonsAnim = Go("Wheels", play).AddComponent<Animator>();
		ar.ArbaletAll = Go("Crossbow", play, 0, -4.2f);
		ar.Archerer = ar.ArbaletAll.AddComponent<Animator>();
		ar.Arbalet = Pic("Arbalet", ar.ArbaletAll, 0, 0, -0.079f, S("Arbalet", 1.6f, 1));
		ar.RightShootAnim = ar.Arbalet.AddComponent<Animator>();
		ar.ObychnaStruna = S("ObychnaStruna", 1.6f, 0.3f);
		ar.NatyanutaStruna = S("NatyanutaStruna", 1.6f, 0.5f);
		// The string starts with the slack sprite. The taut one is kept in NatyanutaStruna.
		ar.Struna = Pic("Struna", ar.Arbalet, 0, 0, -0.01f, ar.ObychnaStruna);
		ar.ArrowBuffer = Go("ArrowBuffer", ar.ArbaletAll);
		ar.Arrow = Pic("Arrow", ar.ArrowBuffer, 0, 1.3f, -0.1f, S("Arrow", 0.3f, 1.2f));
		gl.Trap = Pic("Trap", play, 3, 2, 1, S("Trap", 2, 1));
		gl.Trap.SetActive(false);
		gl.PoofParticles = Enumerable.Range(0, 3).Select(i => Fx("Poof", play, 0, 0, -2)).ToArray();
		gl.PauseTable = Go("PauseTable", play);
		// The Home button is a child of the pause panel, which sits at x 9.2.
		Btn(B.Home, Pic("PausePanel", gl.PauseTable, 9.2f, 0, -2.5f, S("PausePanel", 6, 4)), 1.5f, -0.8f, -0.5f);
		// This mask is full-screen, has a collider and the "Fade" tag, is transparent, and starts
		// inactive.
		gl.FadeMaskPause = Tagged(Cover("FadeMaskPause", play, -2, true, 0), "Fade", 0);
		gl.FadeMaskPause.SetActive(false);
		rd.dialog = Pic("RateDialog", play, 0, 0.5f, -3.2f, S("RateDialog", 6, 3));
		rd.package_name = "com.example.picturetrain";
		Btn(B.RateNow, rd.dialog, -1.8f, -0.8f, -0.3f);
		Btn(B.RateLater, rd.dialog, 1.8f, -0.8f, -0.3f);
		#endregion

		#region Win screen
		gl.Winner = Pic("Winner", play, 0, 2.5f, -2.5f, S("WinnerBoard", 6, 2));
		gl.WinnerAnim = gl.Winner.AddComponent<Animator>();
		// A 40-wide collider strip tagged "Finish" on layer 9, placed 3.5 above the winner board.
		Tagged(Go("Finish", gl.Winner, 0, 3.5f), "Finish", 9).AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
		gl.WinnStars = Fx("WinnStars", gl.Winner, 0, 0, -0.1f);
		Btn(B.Home, gl.Winner, 0, -6.3f, -0.5f);
		// Three win balloons at x -4, 0 and 4, behind the board at z 0.5.
		gl.Balloons = Enumerable.Range(0, 3).Select(i => Pic("WinBalloon", gl.Winner, 4 * i - 4, -1, 0.5f, S("Balloon", 0.8f, 1.1f)).transform).ToArray();
		// The board is deactivated only after all its children have been attached.
		gl.Winner.SetActive(false);
		#endregion

		#region Toys
		GameObject duck = Pic("Duck", play, 0, -3.3f, 0.5f, S("Duck", 1, 0.8f), true);
		DuckScript ds = duck.AddComponent<DuckScript>();
		ds.Feather = Fx("Feather", duck, 0, 0, -0.1f);
		ds.duck = Clip("Quack", 0.6f);
		ds.DuckSpeed = 1;
		GameObject singers = Pic("Players", play, -3.5f, 2.8f, 1, S("Players", 2, 1.5f), true);
		singers.AddComponent<Animator>();
		singers.AddComponent<PlayersSingScript>();
		GameObject tree = Pic("Tree", play, 5.5f, 2.2f, 2, S("Tree", 3, 3.5f));
		for (int i = 0; i < 3; i++)
		{
			// The apples land at (-0.8, 0.6), (0, 0.1) and (0.8, 0.6). Kinematic trigger colliders
			// keep them hanging until scripts move them.
			GameObject a = Pic("Apple", tree, i * 0.8f - 0.8f, 0.6f - (i % 2) * 0.5f, -0.5f, S("AppleToy", 0.4f, 0.4f), true);
			a.AddComponent<Rigidbody2D>().isKinematic = true;
			a.GetComponent<BoxCollider2D>().isTrigger = true;
			Apple apple = a.AddComponent<Apple>();
			// Records the position after the apple is placed, so init_pos holds the spot on the
			// tree.
			apple.init_pos = a.transform.localPosition;
			gl.apples.Add(apple);
		}
		gl.Clouds.Add(Cloud(play, -6, 3.6f, 0.5f));
		gl.Clouds.Add(Cloud(play, 2, 4.1f, 0.5f));
		// Sea has no parent, unlike the playground toys.
		GameObject sea = Go("Sea", null, 0, -4.6f, 6);
		for (int i = -1; i <= 1; i++)
		{
			// Three waves at x -13.7, 0 and 13.7. Each is 13.7 wide, so they tile with no gap.
			GameObject w = Pic("Wave", sea, i * 13.7f, 0, 0, gl.Wave);
			w.AddComponent<WaveScript>();
			Pic("wavedarck", w, 0, -0.3f, 0.1f, S("WaveDark", 13.7f, 1.2f));
		}
		#endregion

		#region Language menu
		Cover("LangBackground", lang, 10);
		lm.LangMenu = Go("LangIcons", lang);
		lm.Points = Path(lang, -11, 1.8f);
		lm.Points1 = Path(lang, 11, -1.8f);
		#endregion

		#region Demos
		// The demos sit at y 100, far from the screen roots around the origin.
		GameObject demos = Go("Demos", null, 0, 100);
		CameraFollow follow = Go("Follower", demos, 0, 0, -10).AddComponent<CameraFollow>();
		GameObject bike = Pic("Bike", demos, 0, 0, 0, S("Bike", 2, 1.2f));
		Rigidbody2D body = bike.AddComponent<Rigidbody2D>();
		body.gravityScale = 0;
		body.velocity = new Vector2(2, 0);
		follow.Bike = bike.transform;
		follow.BackWheel = Go("BackWheel", bike, -0.7f, -0.5f).AddComponent<WheelJoint2D>();
		follow.speed = 300;
		follow.maxMotorF = 50;
		follow.b1 = Pic("Background1", demos, 0, 0, 10, S("Background", 19.2f, 10)).transform;
		// Two backgrounds, each 19.2 wide, placed 19.2 apart so they join edge to edge.
		follow.b2 = Pic("Background2", demos, 19.2f, 0, 10, S("Background", 19.2f, 10)).transform;
		Basics basics = Go("Basics", demos, -20, 0).AddComponent<Basics>();
		basics.cubeA = Pic("CubeA", basics.gameObject, 0, 0, 0, S("Cube", 1, 1)).transform;
		basics.cubeB = Pic("CubeB", basics.gameObject, 2, 0, 0, S("Cube", 1, 1)).transform;
		Sequences seq = Go("Sequences", demos, 20, 0).AddComponent<Sequences>();
		seq.target = Pic("Target", seq.gameObject, 0, 0, 0, S("Cube", 1, 1)).transform;
		#endregion
	}
	#endregion
}
