using System;
using UnityEngine;

// Loads the scene, shows the levels screen of the saved progress, taps level 1 and plays a reward.
BaseController game = Scene.Load ();
game.levels.SetActive (true);
Engine.Run (0.1f);
LevelController levels = game.levels.GetComponent<LevelController> ();
Console.WriteLine ("Levels: " + levels.chapterNameLabel.text + ", " + levels.badgeLevel.text);
Transform content = levels.content.transform;
for (int i = 0; i < content.childCount; i++) {
	LevelRow row = content.GetChild (i).GetComponent<LevelRow> ();
	Console.WriteLine ("  level " + row.LevelNum.text + (row.lockCake.activeSelf ? " locked" : " open"));
}
content.GetChild (0).GetComponent<LevelRow> ().MoveFromLevelsToGame ();
Console.WriteLine ("Game: " + game.levelLabel.text);
GameUtil.UpdateCoins (25);
Scene.ShowReward ();
Engine.Run (3);
Console.WriteLine ("Coins: " + game.coinsLabel.text);
