/*
 * Checks GameUtil's static rules against the in-memory PlayerPrefs store: level and chapter
 * arithmetic, chapter names and colours, view scalers, coins, the daily, rate and ad timers, and
 * the found-word lists. Tests that read progress first wipe the store and seed "level" through
 * FreshStore, since every test shares that one static store. Timer tests write a "_time" key to
 * now or into the past instead of waiting on the clock.
 */
using UnityEngine;
using Xunit;

// PlayerPrefs is one store for the whole run.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameUtilTests {

	// GameUtil's static constructor puts level 1 in once per process, so each test sets it itself.
	static void FreshStore (int level) {
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("level", level);
	}

	[Fact]
	public void LevelGoesUp () {
		FreshStore (1);
		GameUtil.SetLevelUp ();
		Assert.Equal (2, GameUtil.GetLevel ());
	}

	[Fact]
	public void LevelAndChapterArithmetic () {
		FreshStore (16);
		Assert.Equal (3, GameUtil.CalculateCurrentChapter ());
		Assert.Equal (1, GameUtil.CalculateCurrentLevelInChapter ());
		// Chapter 1 holds 6 levels and chapter 2 holds 9, so chapter 3 starts at level 16 and its
		// row 2 is level 17.
		Assert.Equal (17, GameUtil.CalculateRealLevelInChapter (2, 3));
		Assert.Equal (2, GameUtil.CalculateRealLevelInsideTheChapter (17, 3));
		Assert.Equal (1, GameUtil.CalculateChapterOfLevel (6));
		Assert.Equal (2, GameUtil.CalculateChapterOfLevel (7));
		Assert.Equal (3, GameUtil.CalculateChapterOfLevel (16));
		Assert.Equal (6, GameUtil.LevelsInChapter (1));
		Assert.Equal (9, GameUtil.LevelsInChapter (2));
	}

	[Fact]
	public void ChapterLookUps () {
		FreshStore (16);
		Assert.Equal ("Pastel de chocolate blanco", GameUtil.GetCurrentChapterName ());
		Assert.Equal ("Pastel de chocolate blanco", GameUtil.GetChapterName (3));
		Assert.Equal (1, GameUtil.GetChapterNameToNumber ("Pastel sin nombre"));
		Assert.Equal (6, GameUtil.GetChapterCakeColor ("Pastel de chocolate blanco"));
		Assert.Equal (7, GameUtil.GetChapterFrostingColor ("Pastel de chocolate blanco"));
		Assert.Equal (Color.white, GameUtil.TextOnCake (1));
		Color pink = GameUtil.TextOnCake (2);
		// The third argument compares to three decimal places, so a small float error in the
		// colour does not fail it.
		Assert.Equal (1f, pink.r, 3);
		Assert.Equal (0.561f, pink.g, 3);
		Assert.Equal (0.605f, pink.b, 3);
	}

	// LevelController turns the shown label back into a number, and indexes the sprite arrays
	// (15 cakes, 10 frostings) with the colours.
	[Fact]
	public void EveryChapterNameMapsBackAndItsColoursFitTheSprites () {
		for (int i = 1; i <= 23; i++) {
			string name = GameUtil.GetChapterName (i);
			Assert.Equal (i, GameUtil.GetChapterNameToNumber (name));
			Assert.InRange (GameUtil.GetChapterCakeColor (name), 1, 15);
			Assert.InRange (GameUtil.GetChapterFrostingColor (name), 1, 10);
		}
	}

	[Fact]
	public void WindowScaler () {
		Assert.Equal (1.01f, GameUtil.GetViewScalerX (6));
		Assert.Equal (0.38f, GameUtil.GetViewScalerX (16));
		Assert.Equal (0.75f, GameUtil.GetViewScalerY (6));
		Assert.Equal (0.30f, GameUtil.GetViewScalerY (14));
	}

	[Fact]
	public void Coins () {
		FreshStore (1);
		GameUtil.UpdateCoins (25);
		// The balance reads 400 right after the first grant of 25; the three later calls together
		// bring it to 445.
		Assert.Equal (400, GameUtil.GetCoins ());
		GameUtil.UpdateCoins (25);
		GameUtil.UpdateCoinsDec (5);
		GameUtil.ChapterEnded (1);
		Assert.Equal (445, GameUtil.GetCoins ());
	}

	[Fact]
	public void DailyReward () {
		FreshStore (1);
		Assert.False (GameUtil.CheckDaily ());
		GameUtil.DailyForTomorow ();
		Assert.Equal (1, GameUtil.GetDaiesInRow ());
		Assert.False (GameUtil.CheckDaily ());
		// Putting the stored time 60 s in the past makes the reward due without waiting.
		PlayerPrefs.SetInt ("daily_time", GameUtil.GetCurrentTime () - 60);
		Assert.True (GameUtil.CheckDaily ());
	}

	[Fact]
	public void DailyMoreThanADayLateResetsTheStreak () {
		FreshStore (1);
		GameUtil.DailyForTomorow ();
		int now = GameUtil.GetCurrentTime ();
		// More than a day past due: the check fails, the streak drops to 0 and the next reward is
		// set about a day ahead, with 10 s of slack for the test's own running time.
		PlayerPrefs.SetInt ("daily_time", now - 86400 - 60);
		Assert.False (GameUtil.CheckDaily ());
		Assert.Equal (0, GameUtil.GetDaiesInRow ());
		Assert.InRange (GameUtil.GetActionTime ("daily") - now, 86400, 86410);
	}

	[Fact]
	public void RatePrompt () {
		FreshStore (1);
		// With the store wiped, this first check writes "rate_time" itself.
		Assert.False (GameUtil.CheckRate ());
		Assert.True (PlayerPrefs.HasKey ("rate_time"));
		GameUtil.RateInFew ();
		Assert.False (GameUtil.CheckRate ());
		PlayerPrefs.SetInt ("rate_time", GameUtil.GetCurrentTime ());
		Assert.True (GameUtil.CheckRate ());
		GameUtil.RateLater ();
		Assert.False (GameUtil.CheckRate ());
		PlayerPrefs.SetInt ("rate_time", GameUtil.GetCurrentTime ());
		// Once rated, the prompt stays off even with its time due.
		GameUtil.RateAction ();
		Assert.True (GameUtil.IsRated ());
		Assert.False (GameUtil.CheckRate ());
	}

	[Fact]
	public void AdTimer () {
		FreshStore (1);
		Assert.False (GameUtil.CheckForAd ());
		// The first check sets the ad about 300 s ahead; the lower bound allows for clock ticks
		// between the two reads.
		Assert.InRange (GameUtil.GetActionTime ("Ad") - GameUtil.GetCurrentTime (), 290, 300);
		GameUtil.AdInFew ();
		Assert.False (GameUtil.CheckForAd ());
		PlayerPrefs.SetInt ("Ad_time", GameUtil.GetCurrentTime ());
		Assert.True (GameUtil.CheckForAd ());
		GameUtil.SetActionTimeAd ("Ad");
		Assert.False (GameUtil.CheckForAd ());
	}

	[Fact]
	public void FoundWordsAndHints () {
		FreshStore (1);
		Assert.Equal (string.Empty, GameUtil.GetWordsComp ());
		GameUtil.AddWord ("pan");
		GameUtil.AddWord ("miel");
		GameUtil.AddHint ("sal");
		// Words come back comma-joined in the order added, kept apart from hints.
		Assert.Equal ("pan,miel", GameUtil.GetWordsComp ());
		Assert.Equal ("sal", GameUtil.GetHintComp ());
		GameUtil.CleanLevel ();
		Assert.Equal (string.Empty, GameUtil.GetWordsComp ());
		Assert.Equal (string.Empty, GameUtil.GetHintComp ());
	}
}
