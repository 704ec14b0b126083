/*
 * Drives the game's scenes from xUnit by queuing Host.Do commands (wait, tap, send, key) and
 * stepping Application.RunFrame, then checks scene objects found by name, PlayerPrefs and the
 * scripts' static fields. Because that state outlives a test, each test begins with Start, which
 * wipes saved prefs, drops store event handlers, refuses payments and reboots the host before
 * optionally loading a scene. Statics that Start does not reset, such as Loading.levelName,
 * CarSelection.currentCar or mute.mute1, are set by the tests that depend on them.
 */
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

// The engine stand-in and the scripts keep their state in statics.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Sets every public field of GoogleIABManager to null, passing null as the instance, so it
	/// assumes they are all static; handlers attached by earlier tests or scenes are dropped and
	/// later events reach only current subscribers.
	/// </summary>
	static void Unsubscribe ()
	{
		foreach (var f in typeof (GoogleIABManager).GetFields ())
			f.SetValue (null, null);
	}

	// The example's start on a new device, with no earlier store manager subscribed.
	static void Start (string scene = null)
	{
		PlayerPrefs.DeleteAll ();
		Unsubscribe ();
		// Purchases fail unless a test opts in; the store button test expects exactly one refusal.
		GoogleIAB.acceptPayment = false;
		Host.Boot ();
		if (scene != null)
			Load (scene);
	}

	// Loads the scene at the end of a frame and runs its first frame.
	static void Load (string scene)
	{
		Application.LoadLevel (scene);
		// Two frames are needed: the first performs the queued load and the second runs the new
		// scene's first frame, which the chase car test shows as two distinct positions.
		Application.RunFrame ();
		Application.RunFrame ();
	}

	/// <summary>
	/// FirstOrDefault yields null for a missing name, which the popup test relies on; Text on a
	/// missing object throws.
	/// </summary>
	static GameObject Find (string name) => GameObject.all.FirstOrDefault (g => g.name == name);
	static string Text (string name) => Find (name).GetComponent<GUIText> ().text;

	[Fact]
	public void IntroSavesDefaultsAndTapGoesToMenu ()
	{
		Start ();
		Assert.Equal ("tilt", PlayerPrefs.GetString ("controllerInput"));
		Assert.True (PlayerPrefs.HasKey ("TutorialMode"));
		Assert.Equal (new Rect (0, 0, 800, 1280), Find ("BgTexture").guiTexture.GetScreenRect ());
		// Taps only after the intro has run 2.5 s; the scene then passes through MenuIntro before
		// reaching Menu, and both steps are checked.
		Host.Do ("wait 2.5");
		Host.Do ("tap 464 320");
		Host.Do ("wait 0.9");
		Assert.Equal ("MenuIntro", Application.loadedLevelName);
		Host.Do ("wait 0.1");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuKeepsSavedInputAsksAdPageAndPlayGoesThroughLoading ()
	{
		Start ();
		// Saved before Menu loads, so the assertion after the load shows the menu keeps a saved
		// choice instead of writing the "tilt" default.
		PlayerPrefs.SetString ("controllerInput", "touch");
		Load ("Menu");
		Assert.Equal ("touch", PlayerPrefs.GetString ("controllerInput"));
		Assert.Contains (gameConfigs.MENU_page, gameConfigs.mee.pages);
		Host.Do ("tap 400 768");
		Host.Do ("wait 1");
		Assert.Equal ("Loading", Application.loadedLevelName);
		Assert.Equal ("Ingame", Loading.levelName);
		// Loading switches to its target 3.1 s after it starts, matching the timing in the loading
		// test.
		Host.Do ("wait 3.1");
		Assert.Equal ("Ingame", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingCyclesDotsTurnsAndLoadsTheNamedLevel ()
	{
		// Set before Start because the Loading scene reads the target when it starts and Start
		// leaves this static untouched.
		Loading.levelName = "GameWin";
		Start ("Loading");
		var text = Find ("loadingTxt").GetComponent<TextMesh> ();
		Assert.Equal ("Loading.", text.text);
		var seen = new List<string> ();
		// The dots go ".", "..", "...", then wrap back to "." and "..", 2.5 s in total; the scene
		// is still Loading then and shows GameWin after 0.6 s more.
		foreach (var wait in new[] { "wait 1", "wait 0.5", "wait 0.5", "wait 0.5" }) {
			Host.Do (wait);
			seen.Add (text.text);
		}
		Assert.Equal (new[] { "Loading..", "Loading...", "Loading.", "Loading.." }, seen);
		Assert.NotEqual (0, Find ("spinner").transform.eulerAngles.z);
		Assert.Equal ("Loading", Application.loadedLevelName);
		Host.Do ("wait 0.6");
		Assert.Equal ("GameWin", Application.loadedLevelName);
	}

	[Fact]
	public void RaceSetsUpTheSelectedCarAndScalesTheHud ()
	{
		CarSelection.currentCar = 0;
		Start ("Ingame");
		Assert.Equal (new[] { true, false, false }, new[] { "car1", "car2", "car3" }.Select (n => Find (n).activeSelf));
		Assert.Same (Find ("car1").transform, PlayerCar.mee.backAnchor);
		CarSelection.currentCar = 3;
		// Set before the reload so the HUD sees the larger screen when the scene starts.
		Screen.SetResolution (1600, 2560, true);
		Load ("Ingame");
		Assert.Equal (new[] { false, false, true }, new[] { "car1", "car2", "car3" }.Select (n => Find (n).activeSelf));
		Assert.Same (Find ("car3").transform, PlayerCar.mee.backAnchor);
		Assert.Equal (new Rect (0, 0, 320, 96), Find ("coinBar").guiTexture.pixelInset);
	}

	[Fact]
	public void CoinIsTakenCountedAndComesBackOnItsRow ()
	{
		Start ("Ingame");
		var coin = Find ("Coin1");
		Host.Do ("send Coin1 OnTriggerEnter PlayerCar");
		Assert.False (coin.activeSelf);
		// A single pickup updates the HUD count, its text and the saved coin total together.
		Assert.Equal ((1, "1", 1), (HudText.mee.coins, HudText.mee.coinsGui.text, PlayerPrefs.GetInt ("coins")));
		Assert.NotNull (Find ("Coin+10(Clone)"));
		// The popup clone is gone after one second, and the coin returns after two, on one of
		// three lanes at x -2, 0 or 2 and z 120.
		Host.Do ("wait 1");
		Assert.Null (Find ("Coin+10(Clone)"));
		Host.Do ("wait 1");
		Assert.True (coin.activeSelf);
		Assert.Contains (coin.transform.position, new[] { -2, 0, 2 }.Select (x => new Vector3 (x, 0.5f, 120)));
		var other = Find ("Coin2");
		// Moved away first so the assertion proves the targetBack hit moved it to z 140; the count
		// staying at 1 shows that hit is not a pickup.
		other.transform.position = new Vector3 (9, 9, 9);
		Host.Do ("send Coin2 OnTriggerEnter targetBack");
		Assert.Contains (other.transform.position, new[] { -2, 0, 2 }.Select (x => new Vector3 (x, 0.5f, 140)));
		Assert.Equal (1, HudText.mee.coins);
		// A row with fewer spots than row 1 picks among its own spots.
		var coin2 = other.GetComponent<Coin> ();
		coin2.poses2 = coin2.poses2.Take (1).ToArray ();
		// Repeated ten times so every pick, not just one, has to land on the single remaining
		// spot.
		for (int i = 0; i < 10; i++) {
			other.transform.position = new Vector3 (9, 9, 9);
			Host.Do ("send Coin2 OnTriggerEnter targetBack");
			Assert.Equal (new Vector3 (-2, 0.5f, 140), other.transform.position);
		}
	}

	[Fact]
	public void SpawnerPutsACoinOnASpot ()
	{
		Start ("Ingame");
		Assert.Contains (Find ("Coin(Clone)").transform.position, new[] { -2, 0, 2 }.Select (x => new Vector3 (x, 0.5f, 220)));
	}

	[Fact]
	public void ObstaclesShowOneVariantAgainAtTargetBack ()
	{
		Start ("Ingame");
		var variants = new[] { "Obstacle1", "Obstacle2", "Obstacle3" }.Select (Find).ToArray ();
		// Exactly one variant is active before and after the targetBack hit, though it may be a
		// different one.
		Assert.Single (variants, v => v.activeSelf);
		Host.Do ("send Obstacles OnTriggerEnter targetBack");
		Assert.Single (variants, v => v.activeSelf);
	}

	[Fact]
	public void ChaseCarJumpsUpWhenThirtyBehind ()
	{
		Start ();
		Application.LoadLevel ("Ingame");
		Application.RunFrame ();
		// The load frame leaves it at 65, the scene's first frame moves it to 75, and a further
		// second of play leaves it there.
		Assert.Equal (65, Find ("ChaseCar").transform.position.z);
		Application.RunFrame ();
		Assert.Equal (75, Find ("ChaseCar").transform.position.z);
		Host.Do ("wait 1");
		Assert.Equal (75, Find ("ChaseCar").transform.position.z);
	}

	[Fact]
	public void OneOnOneResultLoadsGameoverOrGameWin ()
	{
		Start ("Ingame");
		ModeSelection.gameMode = "career";
		// In career mode CheckResult stays in Ingame; "onOnOne" mode with the default positions
		// wins, and with the chase car moved to z 100 loses.
		Host.Do ("send GameManager CheckResult");
		Assert.Equal ("Ingame", Application.loadedLevelName);
		ModeSelection.gameMode = "onOnOne";
		Host.Do ("send GameManager CheckResult");
		Assert.Equal ("GameWin", Application.loadedLevelName);
		Load ("Ingame");
		Find ("ChaseCar").transform.position = new Vector3 (0, 0, 100);
		Host.Do ("send GameManager CheckResult");
		Assert.Equal ("Gameover", Application.loadedLevelName);
	}

	[Fact]
	public void ResultsShowTheRunAndSaveTheEarnings ()
	{
		Start ("Ingame");
		PlayerPrefs.SetInt ("money", 100);
		(HudText.mee.score, HudText.mee.coins, HudText.mee.kiloMeter, HudText.mee.meter, HudText.mee.overTakes) = (1234, 7, 2, 5, 3);
		PlayArea.mee.GameIsStarted = true;
		Screen.SetResolution (1600, 2560, true);
		Host.Do ("send GameManager GameOverClass");
		Application.RunFrame ();
		// Kilometres 2 and metres 5 show as "2.005 kms", with metres padded to three digits.
		Assert.Equal (new[] { "2.005 kms", "3", "7", "1234", "$ 523" }, new[] { "distTxt", "overTakesTxt", "coinTxt", "scoreTxt", "moneyTxt" }.Select (Text));
		Assert.Equal ((523, 1234, 2, 5), (PlayerPrefs.GetInt ("money"), PlayerPrefs.GetInt ("score"), PlayerPrefs.GetInt ("kiloMeter"), PlayerPrefs.GetInt ("meter")));
		Assert.False (PlayArea.mee.GameIsStarted);
		// At 1600 by 2560 the panel is 400 by 200 with offsets of minus half its size, so it is
		// centred; the background covers the whole screen the same way.
		Assert.Equal (new Rect (-200, -100, 400, 200), Find ("resultPanel").guiTexture.pixelInset);
		Assert.Equal (new Rect (-800, -1280, 1600, 2560), Find ("resultBg").guiTexture.pixelInset);
	}

	[Fact]
	public void ResultsScreenShowsStatsLateAndItsButtonsLeave ()
	{
		Start ("Ingame");
		Host.Do ("send GameManager GameOverClass");
		Application.RunFrame ();
		var dist = Find ("distTxt").GetComponent<GUIText> ();
		// Stats start hidden, the LEVELFAIL page is requested by 0.5 s, and the stats appear by
		// 1.4 s.
		Assert.False (dist.enabled);
		Host.Do ("wait 0.5");
		Assert.Contains (gameConfigs.LEVELFAIL_page, gameConfigs.mee.pages);
		Host.Do ("wait 0.9");
		Assert.True (dist.enabled);
		Host.Do ("tap 240 154");
		Host.Do ("wait 0.5");
		// The retry tap fades BgFade to about half alpha after 0.5 s, then opens Loading aimed at
		// carSelection after a full second.
		Assert.Equal (0.5f, Find ("BgFade").guiTexture.color.a, 0.05f);
		Host.Do ("wait 0.5");
		Assert.Equal (("Loading", "carSelection"), (Application.loadedLevelName, Loading.levelName));
		Host.Do ("wait 3.1");
		Assert.Equal ("carSelection", Application.loadedLevelName);
		// The menu button and the escape key both return to Menu and clear Menu.bgPlaying.
		foreach (var leave in new[] { "tap 400 154", "key escape" }) {
			Load ("Gameover");
			Menu.bgPlaying = true;
			Host.Do (leave);
			Host.Do ("wait 1");
			Assert.Equal (("Menu", false), (Application.loadedLevelName, Menu.bgPlaying));
		}
		Load ("Gameover");
		// Cleared so only the next two taps are recorded, in order.
		GameConfigs2015.calls.Clear ();
		Host.Do ("tap 560 154");
		Host.Do ("tap 720 154");
		Assert.Equal (new[] { "moreGames", "shareNew" }, GameConfigs2015.calls);
		Screen.SetResolution (1080, 1280, true);
		Load ("Gameover");
		var retry = Find ("retry").guiTexture.pixelInset;
		// At 1080 by 1280 the retry button is 135 wide and offset by half that, so it stays
		// centred, while bg keeps x 0.
		Assert.Equal ((-67.5f, 135f, 0f), (retry.x, retry.width, Find ("bg").guiTexture.pixelInset.x));
	}

	[Fact]
	public void StoreButtonAsksBillingAndShrinksBack ()
	{
		Start ("Menu");
		var refused = new List<string> ();
		int queries = 0;
		// Subscribed after Start, since Start's Unsubscribe would otherwise clear these handlers.
		GoogleIABManager.purchaseFailedEvent += (error, response) => refused.Add (error);
		GoogleIABManager.queryInventorySucceededEvent += (owned, skus) => queries++;
		var button = Find ("btn2").transform;
		Input.mousePosition = new Vector3 (160, 128, 0);
		Input.mouseDown = true;
		Application.RunFrame ();
		// Pressing shrinks the button to 0.01; releasing sets 0.001 and starts the purchase of
		// allSkus[2], which is refused once, queries inventory once and grants no money.
		Assert.Equal (0.01f, button.localScale.x);
		Input.mouseUp = true;
		Application.RunFrame ();
		Assert.Equal (0.001f, button.localScale.x);
		Assert.Contains (OBMENOInApps.Instance.allSkus [2], Assert.Single (refused));
		Assert.Equal (1, queries);
		Assert.Equal (0, PlayerPrefs.GetInt ("money"));
	}

	[Fact]
	public void PaidPurchasesAreConsumedThenGranted ()
	{
		Start ("Menu");
		GoogleIAB.acceptPayment = true;
		Host.Do ("tap 160 128");
		// With payments accepted, the same button grants 50000; allSkus[1] unlocks cars 1 to 10.
		Assert.Equal (50000, PlayerPrefs.GetInt ("money"));
		Host.Do ("tap 80 128");
		Assert.Equal ("true", PlayerPrefs.GetString ("NoAds"));
		GoogleIAB.purchaseProduct (OBMENOInApps.Instance.allSkus [1]);
		Assert.All (Enumerable.Range (1, 10), i => Assert.Equal (1, PlayerPrefs.GetInt ("car" + i)));
		// Paid while no manager listened: consumed and granted when the store next starts.
		Unsubscribe ();
		GoogleIAB.purchaseProduct (OBMENOInApps.Instance.allSkus [3]);
		Host.Boot ();
		// allSkus[3] was paid with no manager listening and is granted only when Boot restarts the
		// store, taking money from 50000 to 150000.
		Assert.Equal (150000, PlayerPrefs.GetInt ("money"));
		GoogleIAB.acceptPayment = false;
	}

	[Fact]
	public void MuteTogglesVolumeAndTexture ()
	{
		// Cleared before Start so the menu opens unmuted and the first tap mutes.
		mute.mute1 = false;
		Start ("Menu");
		Host.Do ("tap 720 1152");
		Assert.Equal ((0f, "muteTex"), (AudioListener.volume, Find ("mute").guiTexture.texture.name));
		Host.Do ("tap 720 1152");
		Assert.Equal ((1f, "unMuteTex"), (AudioListener.volume, Find ("mute").guiTexture.texture.name));
	}

	[Fact]
	public void ScaledRectScalesEachAxisFromTheDesignSize ()
	{
		Screen.SetResolution (1080, 1920, true);
		// The design size is 800 by 1280, so at 1080 by 1920 x scales by 1.35 and y by 1.5: 100
		// becomes 135 and 150, width 400 becomes 540, height 50 becomes 75.
		Assert.Equal (new Rect (135, 150, 540, 75), GameManager.scaledRect (100, 100, 400, 50));
	}
}
