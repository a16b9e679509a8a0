using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the levels and game screens and the coin display, and moves between the screens.
/// </summary>
public class BaseController : MonoBehaviour {

	public static BaseController instance;
	public GameObject levels,game,coinsSpark;
	public Text coinsLabel,levelLabel;

	void Awake () {
		instance = this;
	}

	void Start () {
		// The first read creates the wallet, so the balance shows from the start.
		UpdateCoins ();
	}

	public void UpdateCoins () {
		coinsLabel.text = string.Empty + GameUtil.GetCoins ();
	}

	public void CoinsExplade () {
		coinsSpark.SetActive (true);
	}

	public void CoinsExpladeEnded () {
		coinsSpark.SetActive (false);
	}

	public void MoveFromLevelsToGame (int level, string chapterName) {
		levels.SetActive (false);
		game.SetActive (true);
		levelLabel.text = chapterName + " " + level;
	}
}
