/*
 * Builds the scene with Scene.Load and drives it through Engine.Run to check what the levels
 * screen shows for a given progress: rows, badges and sprites, reloads onto other chapters, the
 * animated move to the next chapter, a tap on a row and the reward popup. Load wipes PlayerPrefs
 * and seeds "level" before building; Show also activates the levels screen and runs five 0.02 s
 * frames, so queued Start calls have run before any assert.
 */
using UnityEngine;
using Xunit;

public class ScreenTests {

	// Loads the scene at the given level and shows the levels screen, as the game opens it.
	static BaseController Show (int level) {
		BaseController game = Load (level);
		game.levels.SetActive (true);
		Engine.Run (0.1f);
		return game;
	}

	static BaseController Load (int level) {
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("level", level);
		return Scene.Load ();
	}

	static LevelController Levels (BaseController game) {
		return game.levels.GetComponent<LevelController> ();
	}

	static LevelRow Row (LevelController levels, int number) {
		// Rows are the content's children in order, so row n is child n - 1.
		return levels.content.transform.GetChild (number - 1).GetComponent<LevelRow> ();
	}

	// Checks the rows' numbers and that rows up to lastOpen are open and later ones locked.
	static void AssertRows (LevelController levels, int count, int lastOpen) {
		Assert.Equal (count, levels.content.transform.childCount);
		for (int i = 1; i <= count; i++) {
			LevelRow row = Row (levels, i);
			Assert.Equal (i, row.GetNumber ());
			Assert.Equal (i <= lastOpen, row.cake.activeSelf);
			Assert.Equal (i > lastOpen, row.lockCake.activeSelf);
		}
	}

	[Fact]
	public void ChapterScreenForTheProgress () {
		LevelController levels = Levels (Show (3));
		AssertRows (levels, 6, 3);
		Assert.Equal ("Pastel de chocolate", levels.chapterNameLabel.text);
		// The badge counts levels done before the current one: level 3 is third of chapter 1's
		// six, so 2/6.
		Assert.Equal ("2/6", levels.badgeLevel.text);
		Assert.True (levels.badgeDuring.activeSelf);
		Assert.False (levels.BadgeComplete.activeSelf);
		Assert.Same (levels.frostings [5], levels.frost.sprite);
		Assert.Same (levels.cakes [2], Row (levels, 4).cake.GetComponent<UnityEngine.UI.Image> ().sprite);
	}

	[Fact]
	public void AnotherChapter () {
		LevelController levels = Levels (Show (17));
		AssertRows (levels, 9, 2);
		levels.ReloadChapter (1);
		Engine.Run (0.1f);
		AssertRows (levels, 6, 6);
		Assert.Equal ("Pastel de chocolate", levels.chapterNameLabel.text);
		Assert.True (levels.BadgeComplete.activeSelf);
		Assert.False (levels.badgeDuring.activeSelf);
		levels.ReloadChapter (3);
		Engine.Run (0.1f);
		AssertRows (levels, 9, 2);
		Assert.Equal ("1/9", levels.badgeLevel.text);
		levels.ReloadChapter (1);
		// Two reloads with no frame between, the second past the progress, end on chapter 3's
		// screen.
		levels.ReloadChapter (5);
		Engine.Run (0.1f);
		AssertRows (levels, 9, 2);
		Assert.Equal ("Pastel de chocolate blanco", levels.chapterNameLabel.text);

		// The scene can open the screen on a chapter of its choice.
		BaseController game = Load (17);
		// Set while the screen is still inactive, before SetActive gives it its lifecycle calls.
		Levels (game).first = 2;
		Levels (game).chapterNumberTmp = 1;
		game.levels.SetActive (true);
		Engine.Run (0.1f);
		AssertRows (Levels (game), 6, 6);
		Assert.True (Levels (game).BadgeComplete.activeSelf);
	}

	[Fact]
	public void RowsUnlockAfterProgress () {
		LevelController levels = Levels (Show (3));
		GameUtil.SetLevelUp ();
		levels.ReloadChapter (1);
		AssertRows (levels, 6, 4);
		Assert.Equal ("3/6", levels.badgeLevel.text);
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void ChapterComplete (bool shownBefore) {
		BaseController game = shownBefore ? Show (6) : Load (6);
		LevelController levels = Levels (game);
		game.levels.SetActive (false);
		GameUtil.SetLevelUp ();
		// Level 6 ends chapter 1, so after SetLevelUp the progress is level 7; ChapterUp is called
		// while the screen is hidden.
		levels.ChapterUp ();
		game.levels.SetActive (true);
		Assert.True (levels.dissableTouch.activeSelf);
		Engine.Run (1);
		Assert.True (levels.dissableTouch.activeSelf);
		Assert.True (levels.BadgeComplete.activeSelf);
		Assert.Equal ("Pastel de chocolate", levels.chapterNameLabel.text);
		// By four seconds the new chapter is in, none of its nine levels done, and the rows,
		// header and scroll are back at scale 1.
		Engine.Run (3);
		Assert.False (levels.dissableTouch.activeSelf);
		Assert.Equal ("Brownies de chocolate", levels.chapterNameLabel.text);
		Assert.Equal ("0/9", levels.badgeLevel.text);
		Assert.True (levels.badgeDuring.activeSelf);
		AssertRows (levels, 9, 1);
		for (int i = 1; i <= 9; i++) {
			Assert.Equal (1f, Row (levels, i).transform.localScale.x, 3);
		}
		Assert.Equal (1f, levels.headLevel.transform.localScale.x, 3);
		Assert.Equal (1f, levels.scroll.transform.localScale.x, 3);

		// After the last chapter there is none to turn into, but input is freed all the same.
		levels = Levels (shownBefore ? Show (402) : Load (402));
		levels.gameObject.SetActive (false);
		GameUtil.SetLevelUp ();
		levels.ChapterUp ();
		levels.gameObject.SetActive (true);
		Engine.Run (4);
		Assert.False (levels.dissableTouch.activeSelf);
	}

	[Fact]
	public void TapALevelRow () {
		BaseController game = Show (17);
		Row (Levels (game), 2).MoveFromLevelsToGame ();
		Assert.False (game.levels.activeSelf);
		Assert.True (game.game.activeSelf);
		Assert.Equal ("Pastel de chocolate blanco 17", game.levelLabel.text);

		// Chapter 24 has no name of its own, yet its row 1 is level 205.
		game = Show (205);
		Row (Levels (game), 1).MoveFromLevelsToGame ();
		// Level 205 is row 1 of chapter 24, whose label takes chapter 1's name.
		Assert.Equal ("Pastel de chocolate 205", game.levelLabel.text);
	}

	[Fact]
	public void RewardPopup () {
		BaseController game = Show (1);
		GameUtil.UpdateCoins (25);
		GettingReward reward = Scene.ShowReward ();
		// One second in, the label still shows 400 and the popup's back is full size; the 25 shows
		// only by three seconds.
		Engine.Run (1);
		Assert.Equal ("400", game.coinsLabel.text);
		Assert.Equal (1f, reward.back.transform.localScale.x, 3);
		Engine.Run (2);
		Assert.Equal ("425", game.coinsLabel.text);
		// Object's == operator treats a destroyed object as null; Assert.Null would test the
		// reference itself, which is still set.
		Assert.True (reward == null);
	}
}
