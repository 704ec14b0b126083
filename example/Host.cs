// The start: it does the engine's part. Engine scene files are not written, so each scene's
// objects are built here in code, with the fields the Inspector would set; then it reads
// commands, one a line, and runs frames of the engine stand-in for them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
	/// <summary>
	/// Builds an unparented object with a Transform plus each listed component, so the given x, y
	/// and z are both its world and its local position.
	/// </summary>
	static GameObject Make (string name, float x, float y, float z, params Type[] parts)
	{
		var g = new GameObject (name, parts);
		g.transform.position = new Vector3 (x, y, z);
		return g;
	}

	// A GUITexture at a screen fraction, w by h pixels around it. With no size, the script sizes it.
	static GUITexture Tex (string name, float x, float y, float w, float h, Transform parent = null)
	{
		var g = new GameObject (name, typeof (GUITexture));
		g.transform.parent = parent;
		g.transform.position = new Vector3 (x, y, 0);
		// A width of 0 gives scale 0, so the screen rect is only the pixelInset, here zero, at the
		// point. Otherwise the 0.001 scale adds a sliver: on an 800-pixel-wide screen, btn1's
		// 60-pixel box is 60.8 wide and starts at 80 - 0.4 - 30 = 49.6.
		g.transform.localScale = w == 0 ? new Vector3 (0, 0, 1) : new Vector3 (0.001f, 0.001f, 1);
		g.guiTexture.pixelInset = new Rect (-w / 2, -h / 2, w, h);
		return g.guiTexture;
	}

	/// <summary>
	/// Camera.main looks for the MainCamera tag, and taps are mapped through this camera, which is
	/// centred on x 0, y 0.
	/// </summary>
	static void MainCamera () => Make ("Main Camera", 0, 0, -10, typeof (Camera)).tag = "MainCamera";

	// Lane spots: count spots across the road, at z.
	static Transform[] Spots (string name, int count, float z) =>
		Enumerable.Range (0, count).Select (i => Make (name + "spot" + (i + 1), 2 * i - 2, 0.5f, z).transform).ToArray ();

	/// <summary>
	/// Five labels stacked down from y 0.7 in steps of 0.1 (0.7, 0.6, 0.5, 0.4, 0.3). Their order
	/// is the order of the tuple assignments in GameoverScene.
	/// </summary>
	static GUIText[] ResultTexts () =>
		new[] { "distTxt", "overTakesTxt", "coinTxt", "scoreTxt", "moneyTxt" }
			.Select ((n, i) => Make (n, 0.6f, 0.7f - 0.1f * i, 0, typeof (GUIText)).GetComponent<GUIText> ()).ToArray ();

	static void MenuIntroScene ()
	{
		MainCamera ();
		Make ("gameConfigs", 0, 0, 0, typeof (gameConfigs));
		// The store keeps its allSkus list and is marked to survive later scene loads, so it is
		// built only in this scene.
		var store = Make ("InApps", 0, 0, 0, typeof (OBMENOInApps), typeof (OBMENOInAppManager));
		store.GetComponent<OBMENOInApps> ().allSkus = new[] { "noads", "allcars", "money50000", "money100000", "money150000",
			"money200000", "money300000", "item8", "item9", "item10", "item11", "item12" };
		Object.DontDestroyOnLoad (store);
		var m = Make ("MenuIntro", 0, 0, 0, typeof (MenuIntro)).GetComponent<MenuIntro> ();
		m.BgTexture = Tex ("BgTexture", 0, 0, 0, 0);
		m.Bg = Make ("Bg", 0, 0, 1);
		m.titleFreeway = Make ("titleFreeway", -12, 3.61f, -2.57f);
		m.titleTR = Make ("titleTR", -12, 2.52f, -3);
		m.titleStrip = Make ("titleStrip", 11.8f, 5.39f, 1);
		// The collider's box is 3 by 1 world units around the object. With the camera's size of 5,
		// a world unit is 1280 / 10 = 128 pixels, so at its starting x of 8 the box lies past the
		// right edge of the 800-pixel screen and no tap reaches it.
		m.tapTopContinue = Make ("taptocontinue", 8, -2.5f, -1.98f, typeof (Collider));
		m.tapTopContinue.GetComponent<Collider> ().size = new Vector3 (3, 1, 1);
	}

	static void MenuScene ()
	{
		MainCamera ();
		var m = Make ("Menu", 0, 0, 0, typeof (Menu)).GetComponent<Menu> ();
		m.BgTexture = Tex ("BgTexture", 0, 0, 0, 0);
		m.blackStripTexture = Tex ("blackStripTexture", 0, 0, 0, 0);
		m.Bg = Make ("Bg", 0, 0, 1);
		m.titleStrip = Make ("titleStrip", 6, 2.24f, -0.83f);
		m.blackStrip = Make ("blackStrip", 0, 0, 1);
		m.bar = Make ("bar", 0, -3, 1);
		m.Lb = Make ("Lb", -2, -3, 0, typeof (Collider));
		m.Ach = Make ("Ach", 0, -3, 0, typeof (Collider));
		m.Mg = Make ("Mg", 2, -3, 0, typeof (Collider));
		Make ("NoAds", 0, -1, 0, typeof (Collider));
		Make ("Play", 0, 1, 0, typeof (Collider));
		var s = Make ("JStore", 0, 0, 0, typeof (JStore)).GetComponent<JStore> ();
		(s.btn1, s.btn2, s.btn3) = (Tex ("btn1", 0.1f, 0.1f, 60, 60), Tex ("btn2", 0.2f, 0.1f, 60, 60), Tex ("btn3", 0.3f, 0.1f, 60, 60));
		(s.btn4, s.btn5, s.btn6) = (Tex ("btn4", 0.4f, 0.1f, 60, 60), Tex ("btn5", 0.5f, 0.1f, 60, 60), Tex ("btn6", 0.6f, 0.1f, 60, 60));
		s.mg = Tex ("mg", 0.8f, 0.1f, 60, 60);
		var button = Tex ("mute", 0.9f, 0.9f, 80, 80).gameObject.AddComponent<mute> ();
		button.muteTex = new Texture2D { name = "muteTex" };
		button.unMuteTex = new Texture2D { name = "unMuteTex" };
	}

	static void LoadingScene ()
	{
		MainCamera ();
		var r = Make ("spinner", 0, 0, 0, typeof (loadRotater)).GetComponent<loadRotater> ();
		r.bg = Tex ("bg", 0.5f, 0.5f, 800, 1280).gameObject;
		r.loadingTxt = Make ("loadingTxt", 0, -2, 0, typeof (TextMesh)).GetComponent<TextMesh> ();
		Make ("Loading", 0, 0, 0, typeof (Loading));
	}

	static void IngameScene ()
	{
		MainCamera ();
		var gm = Make ("GameManager", 0, 0, 0, typeof (GameManager)).GetComponent<GameManager> ();
		(gm.coinBar, gm.scoreBar, gm.speedBar) = (Tex ("coinBar", 0.1f, 0.95f, 160, 48), Tex ("scoreBar", 0.3f, 0.95f, 160, 48), Tex ("speedBar", 0.5f, 0.95f, 160, 48));
		(gm.distanceBar, gm.overTakeBar) = (Tex ("distanceBar", 0.7f, 0.95f, 160, 48), Tex ("overTakeBar", 0.9f, 0.95f, 160, 48));
		var hud = Make ("HudText", 0, 0, 0, typeof (HudText)).GetComponent<HudText> ();
		hud.coinsGui = Make ("coinsGui", 0.1f, 0.95f, 0, typeof (GUIText)).GetComponent<GUIText> ();
		hud.coinsGui.text = "0";
		Make ("PlayArea", 0, 0, 0, typeof (PlayArea));
		// Scripts find it by this tag through FindWithTag. It starts at z 100, the z of the three
		// cars below.
		Make ("PlayerCar", 0, 0, 100, typeof (Collider), typeof (PlayerCar)).tag = "PlayerCar";
		Make ("CurrentCarSlection", 0, 0, 0, typeof (CurrentCarSlection)).GetComponent<CurrentCarSlection> ().allCars =
			new[] { Make ("car1", 0, 0, 100), Make ("car2", 0, 0, 100), Make ("car3", 0, 0, 100) };
		Make ("ChaseCar", 0, 0, 65).tag = "ChaseCar";
		// Five rows of three spots, R1 at z 120 up to R5 at z 200, each spot at x -2, 0 or 2.
		var rows = Enumerable.Range (1, 5).Select (r => Spots ("R" + r, 3, 100 + 20 * r)).ToArray ();
		for (int r = 1; r <= 5; r++) {
			var coin = Make ("Coin" + r, 0, 0, 0, typeof (Collider), typeof (Coin)).GetComponent<Coin> ();
			coin.currntRow = "R" + r;
			coin.coinSound = new AudioClip { name = "coinSound" };
			coin.poses = rows [0];
			// Coin r gets rows[r-1] in the field named poses (for r = 1) or posesN. GetField finds
			// the field by name, so Coin needs public fields poses2 to poses5. Coin 3, for
			// example, ends with poses holding R1's spots and poses3 holding R3's.
			typeof (Coin).GetField (r == 1 ? "poses" : "poses" + r).SetValue (coin, rows [r - 1]);
		}
		Make ("CoinSpawner", 0, 0, 0, typeof (CoinSpawner)).GetComponent<CoinSpawner> ().pos = Spots ("Spawn", 3, 220);
		Make ("Obstacles", 0, 0, 150, typeof (ObstaclesSpawn)).GetComponent<ObstaclesSpawn> ().allItems =
			new[] { Make ("Obstacle1", -2, 0, 150), Make ("Obstacle2", 0, 0, 150), Make ("Obstacle3", 2, 0, 150) };
		Make ("targetBack", 0, 0, 80, typeof (Collider));
	}

	static void GameoverScene ()
	{
		MainCamera ();
		// A full-screen texture that starts fully transparent; BgFade.FadeOut later tweens its
		// alpha to 1.
		var fade = Tex ("BgFade", 0.5f, 0.5f, 800, 1280);
		fade.color = new Color (0, 0, 0, 0);
		fade.gameObject.AddComponent<BgFade> ();
		// The same five GUIText objects go to both GameOver and GameOverUI, so text set through
		// one is what the other's fields show.
		var texts = ResultTexts ();
		var over = Make ("GameOver", 0, 0, 0, typeof (GameOver)).GetComponent<GameOver> ();
		(over.distTxt, over.overTakesTxt, over.coinTxt, over.scoreTxt, over.moneyTxt) = (texts [0], texts [1], texts [2], texts [3], texts [4]);
		// Tex sets the parent before the position, so the given screen fraction stays the world
		// position wherever the parent sits.
		Tex ("resultBg", 0.5f, 0.5f, 0, 0, over.transform).tag = "bg";
		Tex ("resultPanel", 0.5f, 0.6f, 200, 100, over.transform);
		var ui = Make ("GameOverUI", 0, 0, 0, typeof (GameOverUI)).GetComponent<GameOverUI> ();
		var t = ui.transform;
		(ui.distTxt, ui.overTakesTxt, ui.coinTxt, ui.scoreTxt, ui.moneyTxt) = (texts [0], texts [1], texts [2], texts [3], texts [4]);
		(ui.bg, ui.BgBlack, ui.title) = (Tex ("bg", 0, 0, 0, 0, t), Tex ("BgBlack", 0, 0, 0, 0, t), Tex ("title", 0.28f, 0.79f, 300, 80, t));
		(ui.b1, ui.b2, ui.b3) = (Tex ("b1", 0.1f, 0.72f, 100, 60, t), Tex ("b2", 0.1f, 0.625f, 100, 60, t), Tex ("b3", 0.1f, 0.48f, 100, 60, t));
		(ui.b4, ui.b5) = (Tex ("b4", 0.1f, 0.36f, 100, 60, t), Tex ("b5", 0.1f, 0.24f, 100, 60, t));
		(ui.retry, ui.homeBtn) = (Tex ("retry", 0.3f, 0.12f, 100, 100, t), Tex ("homeBtn", 0.5f, 0.12f, 100, 100, t));
		(ui.mg, ui.share) = (Tex ("mg", 0.7f, 0.12f, 100, 100, t), Tex ("share", 0.9f, 0.12f, 100, 100, t));
		(ui.ScreenWidth, ui.ScreenHeight) = (800, 1280);
	}

	// Sets the screen, registers the scenes and prefabs, loads the first scene and runs its first frame.
	public static void Boot ()
	{
		// Must come first: Screen.width and height stay 0 until set, and texture rects and tap
		// positions are computed from them.
		Screen.SetResolution (800, 1280, true);
		Application.scenes ["MenuIntro"] = MenuIntroScene;
		Application.scenes ["Menu"] = MenuScene;
		Application.scenes ["Loading"] = LoadingScene;
		Application.scenes ["Ingame"] = IngameScene;
		Application.scenes ["Gameover"] = GameoverScene;
		// These two scenes hold only a camera.
		Application.scenes ["GameWin"] = MainCamera;
		Application.scenes ["carSelection"] = MainCamera;
		// Resources.Add takes the prefab out of the scene list, so no scene load destroys it, and
		// it appears in a scene only through copies made by Instantiate.
		Resources.Add ("Coin", Make ("Coin", 0, 0, 0, typeof (Collider)));
		var popup = Make ("Coin+10", 0, 0, 0, typeof (TextMesh), typeof (DestroyGameObject));
		popup.GetComponent<TextMesh> ().text = "Coin+10";
		popup.GetComponent<DestroyGameObject> ().time = 1;
		Resources.Add ("Coin+10", popup);
		// Restart builds MenuIntro at once. The next frame runs its scripts' Awake and Start and
		// their first Update.
		Application.Restart ("MenuIntro");
		Application.RunFrame ();
	}

	/// <summary>
	/// The earliest created active object with that name. Inactive objects, and objects under an
	/// inactive parent, are skipped.
	/// </summary>
	static GameObject Active (string name) => GameObject.all.FirstOrDefault (g => g.name == name && g.activeInHierarchy);

	/// <summary>
	/// Invariant culture, so 0.5 parses with a dot on any machine. A bad number throws
	/// FormatException, which Do reports as an unknown command.
	/// </summary>
	static float Number (string word) => float.Parse (word, CultureInfo.InvariantCulture);

	static void Look ()
	{
		Console.WriteLine ("scene " + Application.loadedLevelName);
		foreach (var g in GameObject.all.Where (g => g.activeInHierarchy)) {
			var line = "  " + g.name + " " + g.transform.position;
			var text = g.GetComponent<GUIText> ();
			if (text != null)
				line += " \"" + text.text + "\"" + (text.enabled ? "" : " (hidden)");
			var mesh = g.GetComponent<TextMesh> ();
			if (mesh != null)
				line += " \"" + mesh.text + "\"";
			// Shows the rect computed from screen size, position, scale and pixelInset, the alpha
			// to two places, and the texture's name when there is one.
			var tex = g.guiTexture;
			if (tex != null)
				line += " rect " + tex.GetScreenRect () + " alpha " + tex.color.a.ToString ("0.##") + (tex.texture != null ? " " + tex.texture.name : "");
			Console.WriteLine (line);
		}
		Console.WriteLine ("PlayerPrefs: " + string.Join (", ", PlayerPrefs.values.Select (p => p.Key + " = " + p.Value)));
		Console.WriteLine ("volume " + AudioListener.volume);
	}

	// One command: tap X Y, key escape, wait S, send OBJECT MESSAGE [OTHER], look.
	public static void Do (string line)
	{
		// RemoveEmptyEntries lets repeated spaces pass. A blank line gives an empty array, whose
		// first word is null, so it does nothing.
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Only format and index errors from bad words are caught here; any other exception
		// propagates out of Do.
		try {
			switch (w.FirstOrDefault ()) {
			case null:
				break;
			case "tap":
				// Pixel coordinates with y upward, mapped through the camera. The press and the
				// release take a frame each, because RunFrame clears both flags after every frame.
				Input.mousePosition = new Vector3 (Number (w [1]), Number (w [2]), 0);
				Input.mouseDown = true;
				Application.RunFrame ();
				Input.mouseUp = true;
				Application.RunFrame ();
				break;
			// A bare "key" throws IndexOutOfRangeException, which is caught below; any key word
			// other than escape falls to default.
			case "key" when w [1] == "escape":
				Input.keyDown = KeyCode.Escape;
				Application.RunFrame ();
				break;
			case "wait":
				// The engine clock advances 1/30 s per frame, so the wait is seconds times 30,
				// rounded. For example, "wait 1.5" runs 45 frames, and a zero or negative wait
				// runs none.
				for (int i = (int)Math.Round (Number (w [1]) * 30); i > 0; i--)
					Application.RunFrame ();
				break;
			case "send":
				var target = Active (w [1]);
				if (target == null) {
					Console.WriteLine ("no active object " + w [1]);
					break;
				}
				// The optional fourth word names an active object whose Collider is passed. A
				// missing object, a missing Collider or no fourth word passes null, and a method
				// with no parameter ignores the value.
				target.SendMessage (w [2], w.Length > 3 ? Active (w [3])?.GetComponent<Collider> () : null);
				Application.RunFrame ();
				break;
			case "look":
				Look ();
				break;
			default:
				Console.WriteLine ("unknown command: " + line);
				break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine ("unknown command: " + line);
		}
	}

	static void Main ()
	{
		// Boot runs once, and then each input line is one command until input ends.
		Boot ();
		for (string line; (line = Console.ReadLine ()) != null;)
			Do (line);
	}
}
