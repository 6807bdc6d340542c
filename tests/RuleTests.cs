// The rules, branches and error paths the game's jobs rest on, each run through the game's own code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	#region Helpers
	static void Frame()
	{
		Host.Wait(1f / 30);
	}

	static int Count(string part)
	{
		return Debug.Lines.Count(l => l.Contains(part));
	}

	static GameObject Thing(string name)
	{
		GameObject g = new GameObject(name);
		g.AddComponent<SpriteRenderer>();
		return g;
	}

	static float Alpha(GameObject g)
	{
		return g.GetComponent<SpriteRenderer>().color.a;
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 2);
		Assert.Equal(expected.y, actual.y, 2);
	}
	#endregion

	#region Archer
	[Theory]
	[InlineData(0f, -4.2f, 1.5f, 3f, 3f, 1f)]
	[InlineData(0f, -4.2f, -2f, 2.5f, -4f, 0.5f)]
	[InlineData(-3f, 1f, 1f, -2f, 4f, 6f)]
	public void ParabolaPassesThroughItsThreePoints(float x1, float y1, float x2, float y2, float x3, float y3)
	{
		Archer a = Host.Find("Archer").GetComponent<Archer>();
		a.CalculateParabola(new Vector2(x1, y1), new Vector2(x2, y2), new Vector2(x3, y3));
		Assert.Equal(y1, a.GetHeight(x1), 3);
		Assert.Equal(y2, a.GetHeight(x2), 3);
		Assert.Equal(y3, a.GetHeight(x3), 3);
	}

	[Fact]
	public void ShotArcsTwoAboveTheTargetAndLandsOnItAfterItsDuration()
	{
		Host.Wait(0.1f);
		Archer a = Archer.Instance;
		a.Init();
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(3, 1, 0);
		a.SetupShoot(target);
		Assert.Equal(-4.2f, a.GetHeight(0), 3);
		Assert.Equal(3f, a.GetHeight(1.5f), 3);
		Assert.Equal(1f, a.GetHeight(3), 3);
		int flying = 0;
		for (int i = 0; a.jumping; i++)
		{
			Assert.True(i < 60, "the arrow never landed");
			Frame();
			flying += a.StartParabolic ? 1 : 0;
			a.Process();
		}
		Near(target.transform.position, a.ArrowBuffer.transform.position);
		Assert.InRange(flying / 30f, a.jump_duration, a.jump_duration + 0.05f);
	}
	#endregion

	#region GameLogic and GameLevels
	[Fact]
	public void ShuffleMixesTheSameListInPlace()
	{
		GameLogic gl = Host.Find("GameLogic").GetComponent<GameLogic>();
		List<Sprite> list = Enumerable.Range(0, 8).Select(i => new Sprite("S" + i, 1, 1)).ToList();
		List<Sprite> before = list.ToList();
		Assert.Same(list, gl.Shuffle(list));
		Assert.NotEqual(before, list);
		Assert.Equal(before, list.OrderBy(s => s.name));
	}

	[Theory]
	[InlineData(1, 3, true)]
	[InlineData(1, 2, false)]
	[InlineData(2, 5, true)]
	[InlineData(2, 3, false)]
	[InlineData(3, 5, false)]
	[InlineData(9, 3, false)]
	public void GameIsOverAtTheLevelsHitCount(int level, int hits, bool over)
	{
		GameLogic gl = Host.Find("GameLogic").GetComponent<GameLogic>();
		gl.Level = level;
		gl.PopavRaz = hits;
		Assert.Equal(over, gl.IsGameOver());
	}

	[Fact]
	public void TargetNeverRepeatsAndTheLevel2HintIsTheHomePicture()
	{
		ToMenu();
		GameLogic gl = GameLogic.Instance;
		GameLevels lv = GameLevels.Instance;
		gl.LevelGame = 2;
		Assert.True(Host.Tap("Play"));
		Host.Wait(4);
		List<Sprite> train = gl.ItemsOnTrain.Select(o => o.GetComponent<SpriteRenderer>().sprite).ToList();
		Assert.Equal(10, train.Count);
		Assert.Equal(5, train.Select(s => s.name).Distinct().Count());
		Assert.Same(gl.RightPic, gl.Hint.GetComponent<SpriteRenderer>().sprite);
		for (int i = 0; i < 12; i++)
		{
			Assert.Contains(train, s => s.name == gl.RandomName);
			Assert.Same(lv.AnimalsHomes.Single(s => s.name == gl.RandomName), gl.RightPic);
			Assert.DoesNotContain(train, s => ReferenceEquals(s, gl.RightPic));
			string old = gl.RandomName;
			lv.ItemPick();
			Assert.NotEqual(old, gl.RandomName);
		}
	}

	[Fact]
	public void BalloonPoolUsesEveryPrefab()
	{
		ToPlayground();
		List<string> pool = Engine.Objects.Where(g => g.name == "Balloon(Clone)").Select(g => g.GetComponent<SpriteRenderer>().sprite.name).ToList();
		Assert.Equal(20, pool.Count);
		Assert.Equal(GameLogic.Instance.BalloonPrefabs.Length, pool.Distinct().Count());
	}

	[Theory]
	[InlineData(12.8f, 1f, 12.8333f)]
	[InlineData(12.88f, 1f, -10.8889f)]
	[InlineData(-12.88f, -1f, 10.8889f)]
	public void CloudsWrapPastTheEdges(float x, float speed, float expected)
	{
		Frame();
		GameObject cloud = new GameObject("Cloud");
		cloud.transform.position = new Vector3(x, 3, 5);
		GameLogic.Instance.MoveCloud(cloud, speed);
		Assert.Equal(expected, cloud.transform.position.x, 3);
	}

	static int[] DotsShown(GameLevels lv)
	{
		return lv.Dots.Where(d => d.GetComponent<SpriteRenderer>().sortingOrder == 1).Select(d => d.Level).ToArray();
	}

	[Fact]
	public void LevelButtonsWrapAndStartTheChoiceOneSecondAfterTheLastPress()
	{
		ToPlayground();
		GameLevels lv = GameLevels.Instance;
		string[][] presses = { new[] { "Left", "Left" }, new[] { "Right", "Right", "Right" } };
		int[][] shown = { new[] { 1, 9 }, new[] { 9, 1, 2 } };
		List<Sprite>[] pictures = { lv.Animals_4_Food, lv.Animals_4_Homes };
		for (int round = 0; round < 2; round++)
		{
			int level = GameLogic.Instance.LevelGame;
			for (int i = 0; i < presses[round].Length; i++)
			{
				Host.Wait(i > 0 ? 0.7f : 0);
				Assert.True(Host.Tap(presses[round][i]));
				Assert.Equal(shown[round][i], lv.index);
				Assert.Equal(new[] { shown[round][i] }, DotsShown(lv));
				Assert.InRange(lv.timer, 0.9f, 1f);
				Assert.Equal(level, GameLogic.Instance.LevelGame);
			}
			Host.Wait(0.8f);
			Assert.Equal(level, GameLogic.Instance.LevelGame);
			Host.Wait(0.3f);
			Assert.Equal(lv.index, GameLogic.Instance.LevelGame);
			Assert.Equal(0, lv.timer);
			Assert.Empty(DotsShown(lv));
			Assert.Equal(pictures[round].Select(s => s.name).OrderBy(n => n), GameLogic.Instance.ItemsOnTrain.Select(o => o.GetComponent<SpriteRenderer>().sprite.name).Distinct().OrderBy(n => n));
		}
	}
	#endregion

	#region Language menu
	static void RowsComeIn(LangManager lm)
	{
		Assert.True(Host.Tap("Settings"));
		Host.Wait(0.6f);
		Assert.True(Host.Tap("Language"));
		for (int i = 0; GameManager.Instance.gSceneName != GameManager.Scenes.LangMenu; i++)
		{
			Assert.True(i < 60, "no language menu");
			Frame();
		}
		Assert.Single(lm.MovingLang);
		Assert.Single(lm.MovingLang1);
		List<float> steps = new List<float> { Time.time };
		for (int n = 1; lm.Moving; )
		{
			Assert.True(Time.time < steps[0] + 3, "the rows never stopped");
			Frame();
			Assert.Equal(lm.MovingLang.Count, lm.MovingLang1.Count);
			if (lm.MovingLang.Count != n || !lm.Moving)
			{
				n = lm.MovingLang.Count;
				steps.Add(Time.time);
			}
		}
		Assert.False(lm.Moving1);
		Assert.Equal(5, lm.MovingLang.Count);
		Assert.Equal(6, steps.Count);
		for (int i = 1; i < steps.Count; i++)
		{
			Assert.InRange(steps[i] - steps[i - 1], 0.19f, 0.24f);
		}
		Host.Wait(0.3f);
		for (int i = 0; i < 5; i++)
		{
			Near(lm.Points[5 - i].position, lm.LangIcon[i].transform.position);
			Near(lm.Points1[5 - i].position, lm.LangIcon1[i].transform.position);
		}
	}

	[Fact]
	public void LanguageRowsStepInGoBackAndComeInAgain()
	{
		ToMenu();
		LangManager lm = LangManager.Instance;
		RowsComeIn(lm);
		lm.Back();
		for (int i = 0; lm.Moving || lm.Moving1; i++)
		{
			Assert.True(i < 90, "the rows never came back");
			Frame();
		}
		List<GameObject> icons = lm.MovingLang.Concat(lm.MovingLang1).ToList();
		Assert.All(icons, g => Assert.Equal(0, g.GetComponent<LangPlatform>().CurrentPos));
		for (int i = 1; i < 5; i++)
		{
			Near(lm.Points[0].position, lm.MovingLang[i].transform.position);
			Near(lm.Points1[0].position, lm.MovingLang1[i].transform.position);
		}
		Host.Wait(0.3f);
		Assert.All(icons, g => Assert.True(g == null));
		Host.Back();
		Host.Wait(1.2f);
		Assert.Equal(GameManager.Scenes.Menu, GameManager.Instance.gSceneName);
		RowsComeIn(lm);
	}
	#endregion

	#region Rate dialog
	[Fact]
	public void RateDialogAsksUntilRatedNow()
	{
		Assert.False(PlayerPrefs.HasKey("need_ask"));
		ToPlayground();
		RateMeDialog rd = RateMeDialog.Instance;
		Assert.Equal(1, PlayerPrefs.GetInt("need_ask"));
		Assert.False(rd.dialog.activeInHierarchy);
		for (int i = 0; i < 3; i++)
		{
			rd.AskRate();
			Assert.True(rd.dialog.activeInHierarchy);
			rd.RateLater();
			Assert.False(rd.dialog.activeInHierarchy);
			if (i == 1)
			{
				rd.Init();
			}
		}
		rd.AskRate();
		rd.RateNow();
		Assert.False(rd.dialog.activeInHierarchy);
		Assert.Equal(0, PlayerPrefs.GetInt("need_ask"));
		Assert.True(Logged("opens URL market://details?id=" + rd.package_name));
		for (int i = 0; i < 2; i++)
		{
			rd.AskRate();
			Assert.False(rd.dialog.activeInHierarchy);
			rd.Init();
		}
	}
	#endregion

	#region Ads and billing
	[Fact]
	public void AdsLoadAtStartShowTheDeferredInterstitialAndLoadTheNext()
	{
		Frame();
		AdmobManager am = AdmobManager.Instance;
		Assert.True(am.isBannerLoading && am.isInterstitialLoading);
		Assert.False(am.isBannerReady || am.isInterstitialReady);
		Assert.True(am.showIfInterstitialReady);
		Assert.False(Logged("ads: show interstitial"));
		Frame();
		Assert.True(am.isBannerReady && am.isInterstitialReady);
		Assert.False(am.isInterstitialLoading || am.showIfInterstitialReady);
		Assert.Equal(1, Count("ads: show interstitial"));
		Frame();
		Assert.True(am.isInterstitialVisible);
		Assert.False(am.isInterstitialReady);
		Frame();
		Assert.False(am.isInterstitialVisible);
		Assert.True(am.isInterstitialLoading);
		Assert.Equal(2, Count("ads: load interstitial"));
		Frame();
		Assert.True(am.isInterstitialReady);
		Assert.Equal(1, Count("ads: show interstitial"));
	}

	[Fact]
	public void FullscreenAdComesAtMostEvery90Seconds()
	{
		Host.Wait(89);
		int shown = Count("ads: show interstitial");
		float[] waits = { 0, 1, 89, 1.1f };
		bool[] shows = { false, true, false, true };
		for (int i = 0; i < waits.Length; i++)
		{
			Host.Wait(waits[i]);
			ManagerGoogle.Instance.ShowFullscreenBanner();
			Host.Wait(0.1f);
			shown += shows[i] ? 1 : 0;
			Assert.Equal(shown, Count("ads: show interstitial"));
			Assert.False(AdmobManager.Instance.showIfInterstitialReady);
		}
	}

	[Fact]
	public void AdsOffLoadAndShowNothing()
	{
		PlayerPrefs.SetInt("AdmobDisabled", 1);
		Host.Wait(91);
		AdmobManager am = AdmobManager.Instance;
		Assert.True(am.isAdvertsDisabled);
		ManagerGoogle.Instance.ShowFullscreenBanner();
		Host.Wait(0.1f);
		Assert.False(Logged("ads: init") || Logged("ads: load") || Logged("ads: show"));
		Assert.False(am.isBannerLoading || am.isInterstitialLoading || am.isInterstitialReady || am.showIfInterstitialReady);
	}

	[Fact]
	public void PurchaseBeforeBillingIsReadyOnlyStartsIt()
	{
		Frame();
		BillingManager bm = BillingManager.Instance;
		Assert.False(bm.IsInitialized);
		bm.Purchase(BillingManager.SKU_ADMOB);
		Assert.Equal(2, Count("billing: init"));
		Host.Wait(0.1f);
		Assert.True(bm.IsInitialized);
		Assert.False(Logged("billing: purchase"));
		bm.Purchase(BillingManager.SKU_ADMOB);
		Assert.True(Logged("billing: purchase " + BillingManager.SKU_ADMOB));
	}
	#endregion

	#region Transitions
	[Fact]
	public void TransitionsStopOnReleaseHoldWhilePausedAndEndWithTheirObject()
	{
		ToMenu();
		GameObject a = Thing("A"), b = Thing("B"), c = Thing("C"), d = Thing("D"), e = Thing("E");
		GEffects.Fade(a, 0.1f, 1, 0, 0, null, () =>
		{
			GTransitions.Release();
			GEffects.Fade(c, 0.1f, 1, 0);
		});
		GEffects.Fade(b, 1, 1, 0);
		float held = 1;
		for (int i = 0; Alpha(a) > 0; i++)
		{
			Assert.True(i < 10, "the fade never ended");
			held = Alpha(b);
			Frame();
		}
		Assert.Equal(held, Alpha(b));
		Host.Wait(0.3f);
		Assert.Equal(held, Alpha(b));
		Assert.Equal(0, Alpha(c));

		bool moved = false;
		GEffects.MoveTo(d, 0.3f, 3, 2, 0, null, () => moved = true);
		Host.Wait(0.1f);
		GEffects.PauseTransition(d, true);
		float x = d.transform.position.x;
		Assert.InRange(x, 0.5f, 1.5f);
		Host.Wait(0.5f);
		Assert.Equal(x, d.transform.position.x);
		GEffects.PauseTransition(d, false);
		Frame();
		Assert.InRange(d.transform.position.x, x + 0.05f, 2.9f);
		Host.Wait(0.25f);
		Near(new Vector3(3, 2, 0), d.transform.position);
		Assert.True(moved);

		bool faded = false;
		GEffects.Fade(e, 0.1f, 1, 0, 0, null, () => faded = true);
		Object.Destroy(e);
		Host.Wait(0.3f);
		Assert.False(faded);
	}
	#endregion

	#region Audio
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void MusicSwitchRulesMusicButNotStreams(bool offBeforeInit)
	{
		if (offBeforeInit)
		{
			PlayerPrefs.SetInt("Music", 0);
		}
		Host.Wait(0.1f);
		AudioSource m = new GameObject("M").AddComponent<AudioSource>(), s = new GameObject("S").AddComponent<AudioSource>();
		AudioClip clip = new AudioClip("Tune", 60);
		if (!offBeforeInit)
		{
			AudioController.PlayMusic(m, clip, true);
			Assert.True(m.isPlaying);
			AudioController.SetMusic(false);
			Assert.False(m.isPlaying);
		}
		Assert.False(AudioController.IsMusicOn);
		Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
		AudioController.PlayMusic(m, clip, true);
		AudioController.PlayStream(s, clip, true);
		Assert.False(m.isPlaying);
		Assert.True(s.isPlaying);
		AudioController.PauseMusics(true);
		AudioController.PauseStreams(true);
		Assert.False(s.isPlaying);
		AudioController.PauseMusics(false);
		AudioController.PauseStreams(false);
		Assert.False(m.isPlaying);
		Assert.True(s.isPlaying);
		AudioController.SetMusic(true);
		Assert.True(m.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("Music", 0));
		AudioController.PauseMusics(true);
		Assert.False(m.isPlaying);
		AudioController.PauseMusics(false);
		Assert.True(m.isPlaying);
		AudioController.Release();
		Assert.False(m.isPlaying || s.isPlaying);
		AudioController.SetMusic(false);
		AudioController.SetMusic(true);
		Assert.False(m.isPlaying);
	}

	[Fact]
	public void SoundsLoadFromTheLanguagesFolder()
	{
		Host.Wait(0.1f);
		LanguageAudio la = LanguageAudio.Instance;
		AudioClip en = new AudioClip("en", 1), de = new AudioClip("de", 1), plain = new AudioClip("plain", 1);
		Resources.Register("English/Greet/Hello", en);
		Resources.Register("German/Greet/Hello", de);
		Resources.Register("Greet/Plain", plain);
		foreach (AudioClip hello in new[] { en, de })
		{
			la.LoadSoundByName("Hello", true, "Greet");
			la.LoadSoundByName("Plain", false, "Greet");
			la.LoadSoundByName("Missing", true, "Greet");
			Assert.Same(hello, la.GetSoundByName("Hello"));
			Assert.Same(plain, la.GetSoundByName("Plain", false));
			Assert.Null(la.GetSoundByName("Missing"));
			Languages.Instance.SetLanguageByName("German");
		}
		GameLogic gl = GameLogic.Instance;
		gl.PreloadSoundsPhrases();
		Assert.All(gl.GoodWords, w => Assert.Equal("German/FRAZES/" + w, la.GetSoundByName(w)?.name));
	}
	#endregion
}
