// One test per job of JOBS.md, each played through the host as a player would.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using S = GameManager.Scenes;

/// <summary>
/// Each test drives the game only through Host taps, Back presses and timed waits, then checks
/// scene state, transforms and the lines collected in Debug.Lines. Find, Logged, Count, ToMenu,
/// ToPlayground, HitRight, TapWhenShown, Near and Close are inherited from Play.
/// </summary>
public class JobTests : Play
{
	#region Helpers
	static GameLogic GL { get { return GameLogic.Instance; } }

	/// <summary>
	/// Scene changes take time, so tests compare this with a Scenes value only after a wait.
	/// </summary>
	static S At { get { return GameManager.Instance.gSceneName; } }

	/// <summary>
	/// Only objects whose whole hierarchy is active and not destroyed count, so hidden or destroyed
	/// clones with the same name drop out.
	/// </summary>
	static List<GameObject> All(string name)
	{
		return Engine.Objects.Where(g => g.activeInHierarchy && g.name == name).ToList();
	}

	static Vector3 Pos(string name)
	{
		return Find(name).transform.position;
	}

	/// <summary>
	/// Gives each test its own prefs file in the temp folder, named after the calling test through
	/// CallerMemberName. Any file left by an earlier run is deleted so settings start from defaults
	/// (File.Delete does nothing when it is missing). A fresh host is then built on it, and the
	/// path is returned so the test can Restart on the same file and see what was saved.
	/// </summary>
	static string Prefs([CallerMemberName] string test = "")
	{
		string path = Path.Combine(Path.GetTempPath(), test + ".prefs");
		File.Delete(path);
		Restart(path);
		return path;
	}

	/// <summary>
	/// Rebuilds the host on an existing prefs file, so saved settings carry over as across an app
	/// relaunch. Random is reseeded with 1 after the build, so draws from then on repeat from run
	/// to run.
	/// </summary>
	static void Restart(string path)
	{
		Host.Build(path);
		Random.seed = 1;
	}

	/// <summary>
	/// Hits the right picture until the Winner screen is active, failing if six hits are not
	/// enough. From a fresh playground five hits win, as WinShowsScreenBalloonsAndRateDialog
	/// checks.
	/// </summary>
	static void Win()
	{
		for (int i = 0; !GL.Winner.activeInHierarchy; i++)
		{
			Assert.True(i < 6, "no win");
			HitRight();
		}
	}

	/// <summary>
	/// Steps in frames of 1/30 s until the scene is LangMenu and both LangManager rows have
	/// stopped, failing after 300 frames, that is 10 s.
	/// </summary>
	static void OpenLanguages()
	{
		Assert.True(Host.Tap("Settings"));
		Host.Wait(0.6f);
		Assert.True(Host.Tap("Language"));
		for (int i = 0; At != S.LangMenu || LangManager.Instance.Moving || LangManager.Instance.Moving1; i++)
		{
			Assert.True(i < 300, "language rows never stopped");
			Host.Wait(1f / 30);
		}
		Host.Wait(0.3f);
	}

	/// <summary>
	/// Gives one number that the pause test compares before and after a wait.
	/// </summary>
	static float TrainsX()
	{
		return Train.Instance.train.transform.position.x + Train.Instance.train1.transform.position.x;
	}

	/// <summary>
	/// Plays for 4 s from the menu, then pauses and taps Home, which is tapped 4.6 s in; the whole
	/// trip takes 5.8 s and ends with the menu asserted.
	/// </summary>
	static void HomeFromGame()
	{
		Assert.True(Host.Tap("Play"));
		Host.Wait(4);
		Assert.True(Host.Tap("Pause"));
		Host.Wait(0.6f);
		Assert.True(Host.Tap("Home"));
		Host.Wait(1.2f);
		Assert.Equal(S.Menu, At);
	}

	/// <summary>
	/// The 0.6 s wait lets the pause table finish sliding before anything is checked.
	/// </summary>
	static void TogglePause()
	{
		Assert.True(Host.Tap("Pause"));
		Host.Wait(0.6f);
	}
	#endregion

	[Fact]
	public void StartUpOpensSplashThenMenuAndStartsServices()
	{
		// One second in, the splash is up and every service has logged its start-up; by three
		// seconds the menu has replaced it.
		Host.Wait(1);
		Assert.Equal(S.Splash, At);
		Assert.True(Logged("analytics: event StartApplication") && Logged("analytics: screen Splash"));
		Assert.True(Logged("ads: load banner") && Logged("ads: load interstitial"));
		Assert.True(Logged("billing: map admob") && Logged("billing: init"));
		Host.Wait(2);
		Assert.Equal(S.Menu, At);
		Assert.True(Logged("analytics: screen Menu"));
	}

	[Fact]
	public void MenuShowsTitleButtonsMusicCloudsAndLoopingTrain()
	{
		ToMenu();
		MenuController mc = MenuController.Instance;
		Assert.Equal(2.1f, mc.Label.transform.position.y, 2);
		Assert.Equal(1f, mc.PlayBnt.transform.localScale.x, 2);
		Assert.Equal(0.75f, mc.SettingBtn.transform.localScale.x, 2);
		Assert.Equal(2f, mc.RateBtn.transform.localScale.x, 2);
		// Click2 must be logged, followed later by at least one Click1.
		int click2 = Debug.Lines.IndexOf("plays Click2");
		Assert.True(click2 >= 0 && Debug.Lines.LastIndexOf("plays Click1") > click2);
		Assert.True(Logged("plays Menusound on MainCamera"));
		GameObject cloud = mc.Clouds[0];
		float x = cloud.transform.position.x;
		Host.Wait(1);
		// In one second a menu cloud drifts right by 0.2 to 0.4 units.
		Assert.InRange(cloud.transform.position.x - x, 0.2f, 0.4f);
		// The cloud and menu train are placed just past the right edge, so the next second must
		// carry them over it and bring them back beyond the left side. Clearing the wagon sprite
		// shows that a new one is taken from the train's cabins when it wraps.
		cloud.transform.position = new Vector3(GetScreen.right + 3.9f, 3, 5);
		mc.MenuTrain.transform.position = new Vector3(GetScreen.right + 2.9f, -3.6f, 2);
		mc.Vagon.sprite = null;
		Host.Wait(1);
		Assert.True(cloud.transform.position.x < GetScreen.left);
		Assert.True(mc.MenuTrain.transform.position.x < GetScreen.left - 10);
		Assert.Contains(mc.Vagon.sprite, Train.Instance.Cabbins);
	}

	[Fact]
	public void PlayOpensPlaygroundWithTrainsPicturesTaskAndHint()
	{
		ToPlayground();
		Assert.Equal(S.Playground, At);
		Assert.Equal(6, Train.Instance.TrainMass1.Count);
		Assert.Equal(6, Train.Instance.TrainMass2.Count);
		Assert.Equal(10, GL.ItemsOnTrain.Count);
		Assert.Equal(5, GL.PicturesInLine.Select(s => s.name).Distinct().Count());
		Assert.All(GL.ItemsOnTrain, i => Assert.Contains(i.transform.parent.gameObject, Train.Instance.TrainMass1.Concat(Train.Instance.TrainMass2)));
		Assert.True(Logged("plays English/Tascks/TaskLevel1 on GameTascksSource"));
		SpriteRenderer hint = GL.Hint.GetComponent<SpriteRenderer>();
		Assert.Equal(GL.RandomName, hint.sprite.name);
		Assert.Equal(1f, hint.color.a, 2);
		// Every word the round may ask for must have a voice clip in the current language.
		Assert.All(GL.GoodWords, w => Assert.NotNull(LanguageAudio.Instance.GetSoundByName(w)));
	}

	[Fact]
	public void AnswerScoresRightShotsAndPointsOutWrongOnes()
	{
		ToPlayground();
		// Assert.Contains returns on its first match, so tapping stops at the first wrong picture
		// the host manages to hit. Back and Play then start a fresh round for the checks below.
		Assert.Contains(GL.PicturesInLine, s => s.name != GL.RandomName && Host.Tap(s.name));
		Host.Back();
		Host.Wait(1.2f);
		Assert.True(Host.Tap("Play"));
		Host.Wait(4);
		// Clearing the log makes Count and Logged see only what the next wrong tap produces.
		Debug.Lines.Clear();
		string first = GL.RandomName;
		Assert.Contains(GL.PicturesInLine, s => s.name != first && Host.Tap(s.name));
		Assert.Equal(1, Count("plays WrongSound"));
		Assert.True(Logged("IncorectTryAgain on GameSoundsSource"));
		Assert.NotNull(Find("Finger(Clone)"));
		Assert.Equal("0", GL.ScoreText.text);
		Debug.Lines.Clear();
		// Thirteen idle seconds without a right answer must bring the task word's clip again.
		Host.Wait(13);
		Assert.True(Logged("/" + first + " on GameSoundsSource"));
		TapWhenShown(first);
		Assert.Equal("10", GL.ScoreText.text);
		Assert.True(GL.Stars.isPlaying);
		Archer ar = Archer.Instance;
		// Frames of 1/30 s are stepped until the archer starts its arc, failing after 60 frames (2
		// s). 0.2 s later the arrow must lie on the curve GetHeight gives for its x.
		for (int i = 0; !ar.StartParabolic; i++)
		{
			Assert.True(i < 60);
			Host.Wait(1f / 30);
		}
		Host.Wait(0.2f);
		Vector3 arrow = ar.ArrowBuffer.transform.position;
		Assert.True(arrow.y > -3);
		Assert.Equal(ar.GetHeight(arrow.x), arrow.y, 2);
		// Six seconds later Popav has played, a different word is the task, and the hint sprite
		// shows it.
		Host.Wait(6);
		Assert.True(Logged("plays Popav"));
		Assert.NotEqual(first, GL.RandomName);
		Assert.Equal(GL.RandomName, GL.Hint.GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void WinShowsScreenBalloonsAndRateDialog()
	{
		ToPlayground();
		// Four right answers leave the winner screen hidden; the fifth shows it together with the
		// rate dialog.
		for (int i = 0; i < 4; i++)
		{
			HitRight();
			Assert.False(GL.Winner.activeInHierarchy);
		}
		HitRight();
		Assert.True(Logged("plays WinSound on GameSceneSource"));
		Assert.True(GL.Winner.activeInHierarchy);
		Assert.NotNull(Find("RateDialog"));
		Host.Wait(3);
		// Three seconds after the win fifteen balloons are up, each with its centre of mass 0.3
		// below its origin.
		List<GameObject> up = All("Balloon(Clone)");
		Assert.Equal(15, up.Count);
		Assert.All(up, g => Near(new Vector3(0, -0.3f, 0), g.transform.rigidbody2D.centerOfMass));
		// The balloon chosen has |y| under 3 and |x| over 3.5. Within 0.3 s of the tap it must be
		// gone or below y -8, and the active count must not fall under the first fifteen.
		GameObject b = up.First(g => Mathf.Abs(g.transform.position.y) < 3 && Mathf.Abs(g.transform.position.x) > 3.5f);
		Host.Tap(b.transform.position.x, b.transform.position.y);
		Host.Wait(0.3f);
		Assert.True(!b.activeInHierarchy || b.transform.position.y < -8);
		Assert.True(All("Balloon(Clone)").Count >= up.Count);
		// Eight seconds later no active balloon is above y 6.
		Host.Wait(8);
		Assert.All(All("Balloon(Clone)"), g => Assert.True(g.transform.position.y < 6));
	}

	[Fact]
	public void LevelChoiceStepsWrapsAndStartsTheChosenLevel()
	{
		ToPlayground();
		GameLevels lv = GameLevels.Instance;
		// Two Left taps must land on index 9, and one Right then wraps round to 1.
		Assert.True(Host.Tap("Left") && Host.Tap("Left"));
		Assert.Equal(9, lv.index);
		Assert.True(Host.Tap("Right"));
		Assert.Equal(1, lv.index);
		// Three Right taps, 0.7 s apart, move the choice to the fourth level without starting it,
		// so LevelGame stays 1. Half a second after the last tap the fourth dot is large (0.7) and
		// the first small (0.1). One second more starts level 4 with farm animal voices.
		for (int i = 0; i < 3; i++)
		{
			Host.Wait(0.7f);
			Assert.True(Host.Tap("Right"));
			Assert.Equal(1, GL.LevelGame);
		}
		Host.Wait(0.5f);
		Assert.Equal(0.7f, lv.Dots[3].transform.localScale.x, 2);
		Assert.Equal(0.1f, lv.Dots[0].transform.localScale.x, 2);
		Assert.Equal(1, GL.LevelGame);
		Host.Wait(1);
		Assert.Equal(4, GL.LevelGame);
		Assert.All(GL.PicturesInLine, s => Assert.Contains(s, lv.AnimalsFarmVoices));
		Assert.Equal("Farm", GL.Hint.GetComponent<SpriteRenderer>().sprite.name);
		// Six seconds into the farm level, the task animal's voice has played at least twice on
		// VoiceSource and its dot has shrunk back.
		Host.Wait(6);
		Assert.True(Count("plays " + GL.RandomName + " on VoiceSource") >= 2);
		Assert.Equal(0.1f, lv.Dots[3].transform.localScale.x, 2);
	}

	[Fact]
	public void PauseStopsTrainsArrowTimersAndSoundsAndResumes()
	{
		ToPlayground();
		Archer ar = Archer.Instance;
		// Pausing slides the table to local x -9.2 and stops the scene music. For the next second
		// the trains must not move and the game timer must not change.
		TogglePause();
		Assert.Equal(-9.2f, GL.PauseTable.transform.localPosition.x, 2);
		Assert.False(GL.GameSceneSource.isPlaying);
		float x = TrainsX(), timer = GL.timer;
		Host.Wait(1);
		Assert.Equal(x, TrainsX());
		Assert.Equal(timer, GL.timer);
		TogglePause();
		Assert.Equal(0f, GL.PauseTable.transform.localPosition.x, 2);
		Assert.True(GL.GameSceneSource.isPlaying);
		Assert.NotEqual(x, TrainsX());
		// A pause while the arrow is in flight must freeze it and hold back Popav until play
		// resumes.
		TapWhenShown(GL.RandomName);
		for (int i = 0; !ar.StartParabolic; i++)
		{
			Assert.True(i < 60);
			Host.Wait(1f / 30);
		}
		TogglePause();
		Vector3 arrow = ar.ArrowBuffer.transform.position;
		Host.Wait(1);
		Near(arrow, ar.ArrowBuffer.transform.position);
		Assert.False(Logged("plays Popav"));
		TogglePause();
		Host.Wait(1);
		Assert.True(Logged("plays Popav"));
	}

	[Fact]
	public void MusicSwitchesOffAndOnAndIsKept()
	{
		// Music is switched off in the menu settings: the button dims to red 0.5 and the menu
		// sound is muted. TrainSound in the language menu is still logged as played, without the
		// muted mark.
		string path = Prefs();
		ToMenu();
		Assert.True(Host.Tap("Settings"));
		Host.Wait(0.6f);
		Assert.True(Host.Tap("Music"));
		Assert.False(AudioController.IsMusicOn);
		Assert.True(Logged("mutes Menusound on MainCamera"));
		Assert.Equal(0.5f, MenuController.Instance.Music.GetComponent<SpriteRenderer>().color.r);
		Assert.True(Host.Tap("Language"));
		Host.Wait(2);
		Assert.Contains("plays TrainSound on MainCamera", Debug.Lines);
		Host.Back();
		Host.Wait(1.2f);
		Host.Back();
		// After a restart on the same prefs file the muted state holds: the playground's music
		// button is dimmed and the main theme starts muted.
		Restart(path);
		ToPlayground();
		Assert.False(AudioController.IsMusicOn);
		SpriteRenderer music = GL.MusicBtn.GetComponent<SpriteRenderer>();
		Assert.Equal(0.5f, music.color.r);
		Assert.True(Host.Tap("Players"));
		Host.Wait(5);
		Assert.True(Logged("plays MainTheme on MainCamera (muted)"));
		Assert.DoesNotContain("plays MainTheme on MainCamera", Debug.Lines);
		// Switching music on unmutes the running theme rather than starting it again, and only one
		// PlayersSong line is logged.
		Assert.True(Host.Tap("Music"));
		Assert.True(AudioController.IsMusicOn);
		Assert.True(Logged("unmutes MainTheme on MainCamera"));
		Assert.Equal(1, Count("PlayersSong on"));
		Assert.Equal(1f, music.color.r);
	}

	[Fact]
	public void SettingsTableSlidesInWithFadeAndOut()
	{
		// One Settings tap slides the table to y 0 with the fade mask at half alpha; a second
		// sends it back to 6.72 and hides the mask.
		ToMenu();
		Assert.True(Host.Tap("Settings"));
		Host.Wait(0.6f);
		Assert.Equal(0f, GL.SettingsTable.transform.position.y, 2);
		Assert.Equal(0.5f, GL.FadeMask.GetComponent<SpriteRenderer>().color.a, 2);
		Assert.True(GL.FadeMask.activeInHierarchy);
		Assert.True(Host.Tap("Settings"));
		Host.Wait(0.6f);
		Assert.Equal(6.72f, GL.SettingsTable.transform.position.y, 2);
		Assert.False(GL.FadeMask.activeInHierarchy);
		Assert.True(Host.Tap("Settings"));
		Host.Wait(0.6f);
		// Leaving through the language menu and Back must leave the mask hidden. Three taps with
		// no wait between them must end with the table open, as an odd count of toggles.
		Assert.True(Host.Tap("Language"));
		Host.Wait(2);
		Host.Back();
		Host.Wait(1.2f);
		Assert.False(GL.FadeMask.activeInHierarchy);
		Assert.True(Host.Tap("Settings") && Host.Tap("Settings") && Host.Tap("Settings"));
		Host.Wait(0.6f);
		Assert.Equal(0f, GL.SettingsTable.transform.position.y, 2);
		Assert.Equal(0.5f, GL.FadeMask.GetComponent<SpriteRenderer>().color.a, 2);
		Assert.True(GL.FadeMask.activeInHierarchy);
	}

	[Fact]
	public void LanguageMenuSavesTheTappedLanguageForSounds()
	{
		string path = Prefs();
		ToMenu();
		OpenLanguages();
		LangManager lm = LangManager.Instance;
		// Each icon of both rows must rest on one of its row's points, leaving out the first
		// point, which Skip(1) drops.
		Assert.All(lm.LangIcon, i => Assert.Contains(lm.Points.Skip(1), p => Close(p.position, i.transform.position)));
		Assert.All(lm.LangIcon1, i => Assert.Contains(lm.Points1.Skip(1), p => Close(p.position, i.transform.position)));
		// Tapping Russian returns to the menu within 1.2 s and stores the choice under the
		// Language pref. After a restart on the same file, the task clip comes from the Russian
		// folder.
		Assert.True(Host.Tap("Russian"));
		Host.Wait(1.2f);
		Assert.Equal(S.Menu, At);
		Assert.Equal("Russian", PlayerPrefs.GetString("Language", ""));
		Host.Back();
		Restart(path);
		ToPlayground();
		Assert.Equal(GameLogic.Language.Russian, Languages.Instance.CurrentLanguage);
		Assert.True(Logged("plays Russian/Tascks/TaskLevel1 on GameTascksSource"));
	}

	[Fact]
	public void RateOpensStoreAndRateNowStopsAsking()
	{
		// RateLater closes the dialog without opening the store, and the menu's Rate button opens
		// it once. RateNow opens it a second time, and after a restart on the same prefs a later
		// win brings no dialog.
		const string url = "opens URL market://details?id=com.example.picturetrain";
		string path = Prefs();
		ToPlayground();
		Win();
		Assert.True(Host.Tap("RateLater"));
		Assert.Null(Find("RateDialog"));
		Assert.False(Logged(url));
		Assert.True(Host.Tap("Home"));
		Host.Wait(1.2f);
		Assert.True(Host.Tap("Rate"));
		Assert.Equal(1, Count(url));
		Assert.True(Host.Tap("Play"));
		Host.Wait(4);
		Win();
		Assert.True(Host.Tap("RateNow"));
		Assert.Equal(2, Count(url));
		Assert.Null(Find("RateDialog"));
		Host.Back();
		Host.Wait(1.2f);
		Host.Back();
		Restart(path);
		ToPlayground();
		Win();
		Assert.Null(Find("RateDialog"));
	}

	[Fact]
	public void RemoveAdsFailsUnpaidAndSucceedsForGood()
	{
		// With no purchase primed, the first tap logs purchaseFailedEvent. succeedNextPurchase
		// lets the next one disable adverts and store AdmobDisabled as 1, so after a restart
		// adverts stay off.
		string path = Prefs();
		ToMenu();
		Assert.True(Host.Tap("Purchase"));
		Host.Wait(0.2f);
		Assert.True(Logged("purchaseFailedEvent"));
		Assert.False(AdmobManager.Instance.isAdvertsDisabled);
		OnePF.OpenIAB.succeedNextPurchase();
		Assert.True(Host.Tap("Purchase"));
		Host.Wait(0.2f);
		Assert.True(AdmobManager.Instance.isAdvertsDisabled);
		Assert.Equal(1, PlayerPrefs.GetInt("AdmobDisabled"));
		Host.Back();
		Restart(path);
		Host.Wait(1);
		Assert.True(AdmobManager.Instance.isAdvertsDisabled);
	}

	[Fact]
	public void AdsShowAndHomeOffersInterstitialEvery90Seconds()
	{
		// Ninety seconds from start-up the banner and an interstitial have shown. Home is then
		// tapped at about 94.6, 100.4 and 189.2 s: the first trip shows one interstitial, the
		// second, less than 90 s later, shows none, and the third, 94.6 s after the first, shows
		// another.
		Host.Wait(90);
		Assert.True(Logged("ads: show banner") && Logged("ads: show interstitial"));
		Debug.Lines.Clear();
		int[] shown = { 1, 1, 2 };
		for (int i = 0; i < 3; i++)
		{
			Host.Wait(i == 2 ? 83 : 0);
			HomeFromGame();
			Assert.Equal(shown[i], Count("ads: show interstitial"));
		}
		// With AdmobDisabled set to 1 right after a fresh build, start-up and a Home trip must log
		// no ad init, load or show, and no interstitial may be waiting to show.
		Host.Build();
		PlayerPrefs.SetInt("AdmobDisabled", 1);
		Host.Wait(85);
		HomeFromGame();
		Assert.False(Logged("ads: init") || Logged("ads: load") || Logged("ads: show"));
		Assert.False(AdmobManager.Instance.showIfInterstitialReady);
	}

	[Fact]
	public void BackGoesToMenuAndQuitsFromMenu()
	{
		string path = Prefs();
		ToPlayground();
		// Back from the playground and from the language menu both lead to the menu. Back on the
		// menu quits, logs CloseApplication and leaves the prefs file on disk.
		Host.Back();
		Host.Wait(1.2f);
		Assert.Equal(S.Menu, At);
		OpenLanguages();
		Host.Back();
		Host.Wait(1.2f);
		Assert.Equal(S.Menu, At);
		Host.Back();
		Assert.True(Application.HasQuit);
		Assert.True(Logged("analytics: event CloseApplication"));
		Assert.True(File.Exists(path));
	}

	[Fact]
	public void ToysAnswerTheirTaps()
	{
		ToMenu();
		// AddTeachWords opens a store page. Each playground toy is then tapped and its answer
		// checked: the locomotive's horn and smoke, the duck's quack and feathers, the players'
		// song and animation, the apple, the cloud, the score stars, and Speak repeating the task
		// word.
		Assert.True(Host.Tap("AddTeachWords"));
		Assert.True(Logged("opens URL market://details?id="));
		Assert.True(Host.Tap("Play"));
		Host.Wait(4);
		Assert.True(Host.Tap("Locomotive"));
		Assert.True(Logged("plays Tutu on TrainSource"));
		Assert.True(Train.Instance.TrainMass1[0].transform.FindChild("Smoke1").GetComponent<ParticleSystem>().isPlaying);
		DuckScript duck = Find("Duck").GetComponent<DuckScript>();
		Assert.True(Host.Tap("Duck"));
		Assert.True(Logged("plays Quack") && duck.Feather.isPlaying);
		Assert.True(Host.Tap("Players"));
		Assert.True(Logged("plays PlayersSong on PlayersSongSource"));
		Assert.True(Find("Players").GetComponent<Animator>().GetBool("Song"));
		Assert.True(Host.Tap("Apple"));
		GameObject cloud = GL.Clouds[0];
		float x = cloud.transform.position.x;
		Assert.True(Host.Tap("Cloud"));
		Assert.True(Host.Tap("Score"));
		Assert.True(GL.Stars.isPlaying);
		Debug.Lines.Clear();
		Assert.True(Host.Tap("Speak"));
		Assert.True(Logged("/" + GL.RandomName + " on GameSoundsSource"));
		Host.Wait(0.5f);
		// Half a second after these taps exactly one apple is below y 2, and the tapped cloud has
		// moved left.
		Assert.Single(GL.apples, a => a.transform.position.y < 2);
		Assert.True(cloud.transform.position.x < x);
		// Seven seconds on, the duck is walking left (StepScale -1) and is more than 0.5 inside
		// the right edge.
		Host.Wait(7);
		Assert.Equal(-1, duck.StepScale);
		Assert.True(duck.transform.position.x < GetScreen.right - 0.5f);
	}

	[Fact]
	public void ScenePiecesMoveOnTheirOwn()
	{
		// No navigation comes first, so the waves, cloud, cubes, target and bike checked here all
		// move by themselves from start-up.
		List<GameObject> waves = All("Wave");
		float[] x = waves.Select(w => w.transform.position.x).ToArray();
		Transform cloud = All("Cloud")[0].transform;
		float y = cloud.position.y;
		Host.Wait(1);
		Near(new Vector3(-22, 102, 0), Pos("CubeA"));
		Near(new Vector3(-20, 102, 0), Pos("CubeB"));
		Transform t = Find("Target").transform;
		Assert.Equal(135f, t.eulerAngles.y, 0);
		Host.Wait(1);
		Assert.Equal(0.2f, t.localScale.y, 2);
		Assert.Equal(24f, t.position.x, 2);
		Assert.Equal(2f, t.position.y, 2);
		ToPlayground();
		// By the time the playground is open, the first two waves have moved right, the third has
		// moved over 30 units left, and the cloud has bobbed by more than 0.01.
		Assert.True(waves[0].transform.position.x > x[0] && waves[1].transform.position.x > x[1]);
		Assert.True(waves[2].transform.position.x < x[2] - 30);
		Assert.True(Mathf.Abs(cloud.position.y - y) > 0.01f);
		Assert.Equal("UI", GL.Stars.renderer.sortingLayerName);
		Assert.Equal(2, GL.Stars.renderer.sortingOrder);
		// The follower camera trails the bike by 0 to 1 unit, and its back wheel motor runs at
		// 300.
		CameraFollow follow = Find("Follower").GetComponent<CameraFollow>();
		Assert.InRange(Pos("Bike").x - follow.transform.position.x, 0, 1);
		Assert.Equal(300f, follow.BackWheel.motor.motorSpeed);
		Assert.Equal(38.4f, Pos("Background1").x, 2);
		Assert.Equal(19.2f, Pos("Background2").x, 2);
	}
}
