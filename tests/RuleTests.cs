// The rules, branches and error paths the game's jobs rest on, each run through the game's own code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests game rules in two ways: by calling the game's components directly, or by tapping through
/// menus with Host and stepping frames of 1/30 s. The tests cover the archer's shot, target picks
/// and shuffling, how many hits end a level, the balloon pool, cloud wrapping, the language menu,
/// the rate dialog, ads and billing. Several tests count log lines to check how often a call
/// happened.
/// </summary>
public class RuleTests : Play
{
	#region Helpers
	static void Frame()
	{
		Host.Wait(1f / 30);
	}
	#endregion

	#region Archer
	[Theory]
	[InlineData(3f)]
	[InlineData(-3f)]
	[InlineData(0f)]
	public void ShotAimsArcsTwoAboveTheTargetAndLandsOnItAfterItsDuration(float x)
	{
		Host.Wait(0.1f);
		Archer a = Archer.Instance;
		a.Init();
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(x, 1, 0);
		a.SetupShoot(target);
		// With the target at height 1, the curve starts at -4.2, peaks at 3 halfway to
		// jump_target_x and ends at 1, so the peak sits two above the target.
		Assert.Equal(-4.2f, a.GetHeight(0), 3);
		Assert.Equal(3f, a.GetHeight(a.jump_target_x / 2), 3);
		Assert.Equal(1f, a.GetHeight(a.jump_target_x), 3);
		int flying = 0;
		float aim = 0;
		for (int i = 0; a.jumping; i++)
		{
			Assert.True(i < 60, "the arrow never landed");
			Frame();
			flying += a.StartParabolic ? 1 : 0;
			float z = a.Arbalet.transform.eulerAngles.z;
			// eulerAngles.z runs from 0 to 360; folding it turns 350 into -10, so the widest aim
			// can be found by magnitude.
			z = z > 180 ? z - 360 : z;
			aim = Mathf.Abs(z) > Mathf.Abs(aim) ? z : aim;
			a.Process();
		}
		// The expected aim is the angle of a rise of 5.2 (from -4.2 up to 1) over x, minus 90
		// degrees: x = 3 gives about 60 - 90 = -30, and x = 0 gives 0.
		Assert.Equal(Mathf.Atan2(5.2f, x) * 180 / Mathf.PI - 90, aim, 0);
		Near(target.transform.position, a.ArrowBuffer.transform.position);
		// The number of frames with StartParabolic set, at 30 frames per second, must match
		// jump_duration to within 0.05 s.
		Assert.InRange(flying / 30f, a.jump_duration, a.jump_duration + 0.05f);
	}
	#endregion

	#region GameLogic and GameLevels
	[Fact]
	public void ShuffleMixesTheSameListInPlace()
	{
		GameLogic gl = Find("GameLogic").GetComponent<GameLogic>();
		List<Sprite> list = Enumerable.Range(0, 8).Select(i => new Sprite("S" + i, 1, 1)).ToList();
		List<Sprite> before = list.ToList();
		Assert.Same(list, gl.Shuffle(list));
		// With seed 1 the order changes, and sorting by name restores the original, so no item is
		// lost or duplicated.
		Assert.NotEqual(before, list);
		Assert.Equal(before, list.OrderBy(s => s.name));
	}

	/// <summary>
	/// Level 1 ends at 3 hits and level 2 at 5; 5 hits do not end level 3.
	/// </summary>
	[Theory]
	[InlineData(1, 3, true)]
	[InlineData(1, 2, false)]
	[InlineData(2, 5, true)]
	[InlineData(2, 3, false)]
	[InlineData(3, 5, false)]
	public void GameIsOverAtTheLevelsHitCount(int level, int hits, bool over)
	{
		GameLogic gl = Find("GameLogic").GetComponent<GameLogic>();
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
		// At level 2 the hint shows RightPic, the home sprite named like RandomName, which itself
		// never appears on the train.
		Assert.Same(gl.RightPic, gl.Hint.GetComponent<SpriteRenderer>().sprite);
		for (int i = 0; i < 12; i++)
		{
			Assert.Contains(train, s => s.name == gl.RandomName);
			Assert.Same(lv.AnimalsHomes.Single(s => s.name == gl.RandomName), gl.RightPic);
			Assert.DoesNotContain(train, s => ReferenceEquals(s, gl.RightPic));
			string old = gl.RandomName;
			lv.ItemPick();
			// ItemPick never repeats the previous name; the loop checks this over twelve picks.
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

	/// <summary>
	/// Each step moves speed times 1/30: 12.8 only moves to 12.8333, while 12.88 is past the edge
	/// and wraps to -10.8889; moving left from -12.88 wraps to 10.8889.
	/// </summary>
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
	#endregion

	#region Language menu
	/// <summary>
	/// Each row starts with one moving icon and gains one about every 0.2 s until it has five,
	/// which gives six timestamps; once the rows settle, icon i rests on point 5 - i.
	/// </summary>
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
			// A time is recorded whenever the moving count grows or the motion ends, so the gaps
			// between records are the step intervals.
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
		// After Back, all returning icons reach position 0 and are destroyed within 0.3 s; Unity's
		// == reports destroyed objects as null.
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
	public void RateLaterStillAsksAfterInit()
	{
		Frame();
		RateMeDialog rd = RateMeDialog.Instance;
		rd.AskRate();
		// Choosing later and then calling Init must still let the next ask enable the dialog.
		rd.RateLater();
		rd.Init();
		rd.AskRate();
		Assert.True(rd.IsEnabled());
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
		// The deferred interstitial is shown once when it is ready and hides a frame later, and a
		// second load starts; when that load finishes the ad is not shown, because
		// showIfInterstitialReady was cleared.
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
		am.DestroyBanner();
		am.LoadBanner();
		Frame();
		Assert.True(am.isBannerReady);
		Assert.Equal(2, Count("ads: load banner"));
	}

	[Fact]
	public void PurchaseBeforeBillingIsReadyOnlyStartsIt()
	{
		Frame();
		BillingManager bm = BillingManager.Instance;
		Assert.False(bm.IsInitialized);
		// Before initialization, a purchase only starts a second billing init; after 0.1 s billing
		// is ready and a purchase is logged with its SKU.
		bm.Purchase(BillingManager.SKU_ADMOB);
		Assert.Equal(2, Count("billing: init"));
		Host.Wait(0.1f);
		Assert.True(bm.IsInitialized);
		Assert.False(Logged("billing: purchase"));
		bm.Purchase(BillingManager.SKU_ADMOB);
		Assert.True(Logged("billing: purchase " + BillingManager.SKU_ADMOB));
	}
	#endregion
}
