using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the objects that the game's scene would hold and wires their
/// public fields while they are inactive, as a loaded scene gives them.
/// </summary>
public static class Scene {

	/// <summary>
	/// Both screens are left inactive: the caller shows the levels screen with SetActive (true).
	/// </summary>
	public static BaseController Load () {
		GameObject root = Make ("Base", null, false);
		BaseController baseController = root.AddComponent<BaseController> ();
		AudioController audio = root.AddComponent<AudioController> ();
		audio.coinSound = root.AddComponent<AudioSource> ();
		baseController.coinsLabel = Label ("CoinsLabel", root);
		baseController.coinsSpark = Make ("CoinsSpark", root, false);

		GameObject levels = Make ("Levels", root, false);
		LevelController levelController = levels.AddComponent<LevelController> ();
		levelController.headLevel = Make ("HeadLevel", levels, true);
		levelController.chapterNameLabel = Label ("ChapterName", levelController.headLevel);
		levelController.frost = Make ("Frost", levelController.headLevel, true).AddComponent<Image> ();
		levelController.BadgeComplete = Make ("BadgeComplete", levelController.headLevel, true);
		levelController.badgeDuring = Make ("BadgeDuring", levelController.headLevel, true);
		levelController.badgeLevel = Label ("BadgeLevel", levelController.badgeDuring);
		// A row under content has the LevelController four parents above it.
		levelController.scroll = Make ("Scroll", levels, true);
		levelController.content = Make ("Content", Make ("Viewport", levelController.scroll, true), true);
		levelController.dissableTouch = Make ("DissableTouch", levels, false);
		levelController.cakes = Sprites (15);
		levelController.frostings = Sprites (10);
		levelController.levelRow = LevelRowPrefab ();

		baseController.levels = levels;
		baseController.game = Make ("Game", root, false);
		baseController.levelLabel = Label ("LevelLabel", baseController.game);
		root.SetActive (true);
		return baseController;
	}

	/// <summary>
	/// Shows the reward popup under the base object, as the game does.
	/// </summary>
	public static GettingReward ShowReward () {
		GameObject popup = Make ("Reward", BaseController.instance.gameObject, false);
		GettingReward reward = popup.AddComponent<GettingReward> ();
		reward.back = Make ("Back", popup, true);
		reward.word = Make ("Word", popup, true);
		reward.coin = Make ("Coin", popup, true);
		popup.SetActive (true);
		return reward;
	}

	static GameObject LevelRowPrefab () {
		GameObject prefab = Make ("LevelRow", null, false);
		LevelRow row = prefab.AddComponent<LevelRow> ();
		row.cake = Make ("Cake", prefab, true);
		row.cake.AddComponent<Image> ();
		row.lockCake = Make ("LockCake", prefab, true);
		row.LevelNum = Label ("LevelNum", prefab);
		prefab.SetActive (true);
		return prefab;
	}

	static GameObject Make (string name, GameObject parent, bool active) {
		GameObject obj = new GameObject (name);
		obj.SetActive (active);
		if (parent != null) {
			obj.transform.SetParent (parent.transform);
		}
		return obj;
	}

	static Text Label (string name, GameObject parent) {
		return Make (name, parent, true).AddComponent<Text> ();
	}

	// Blank placeholders: there is no art here.
	static Sprite[] Sprites (int count) {
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) {
			sprites [i] = new Sprite ();
		}
		return sprites;
	}
}
