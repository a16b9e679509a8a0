/*
 * Builds the level list of one chapter as LevelRow children of content, and fills the header with
 * the chapter's name, frosting sprite and a progress badge. The public first flag chooses what
 * Start does: 0 builds the chapter of the saved level, 2 reloads chapterNumberTmp, and either way
 * it ends at 1. Rows beyond the saved level are made locked and kept in lockedLevels, so
 * openLevels can unlock them later without a rebuild. ChapterUp marks a finished chapter, and the
 * next OnEnable unlocks every row, plays the completion badge and reloads into the new current
 * chapter.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic; 

public class LevelController : MonoBehaviour {

	/// <summary>
	/// Stays at 9 until Start has run; ReloadChapter rebuilds only once it is 1.
	/// </summary>
	private int started = 9;
	private int currentLevelInChapter;
	public int chapterNumberTmp;
	private int chapterNumber;
	public Sprite[] cakes;
	public GameObject levelRow,content,BadgeComplete,badgeDuring;
	public Text chapterNameLabel,badgeLevel;
	public Image frost;
	public Sprite[] frostings;
	private int presentChapter;
	private int presentLevel;
	public int first;
	private int isUp;
	public GameObject dissableTouch,headLevel,scroll;
	private List<GameObject> lockedLevels = new List<GameObject>();

	void Start () {
		Debug.Log ("first "+first);
		if (first==0) {
			started = 1;
			chapterNumber = GameUtil.CalculateCurrentChapter ();
			currentLevelInChapter = GameUtil.CalculateCurrentLevelInChapter ();
			// After ChapterUp the saved level already lies in the next chapter, so the finished
			// chapter is shown in full. Saved level 7 is chapter 2, position 1, and becomes
			// chapter 1 with currentLevelInChapter 6, which opens rows 1 to 6.
			if (isUp == 1) {
				chapterNumber = chapterNumber-1;
				currentLevelInChapter = GameUtil.LevelsInChapter (chapterNumber);
			}
			int levelsIn = GameUtil.LevelsInChapter(chapterNumber);
			string chapterNameIs = GameUtil.GetChapterName (chapterNumber);
			int cakeNum = GameUtil.GetChapterCakeColor(chapterNameIs);
			int chapterFrosting = GameUtil.GetChapterFrostingColor(chapterNameIs);
			//creating all necassarries level from the actual level and above
			AddLevel (1, cakeNum);
			//creating a locked level system
			lockedLevels.Clear ();
			// Rows up to currentLevelInChapter are open: in chapter 2 at position 4, rows 1 to 4
			// are open and rows 5 to 9 are locked.
			for (int i = 2; i<=levelsIn; i++) {
				if (currentLevelInChapter>=i) {
					AddLevel (i, cakeNum);
				} else {
					AddLockedLevel (i, cakeNum);
				}
			}
			UpdateChapterSettings (chapterNameIs, chapterFrosting, levelsIn);
			if (isUp == 1) {
				badgeDuring.SetActive (false);
				BadgeComplete.SetActive (false);
			}
		} else if (first==2) {
			started = 1;
			ReloadChapter (chapterNumberTmp);
		}
		first = 1;
		started = 1;
	}

	public void ReloadChapter (int chapter) {
		int currentChapterNumber = chapterNumber;
		Debug.Log ("currentChapterNumber"+currentChapterNumber+" chapter "+chapter);
		Debug.Log ("started "+started);
		// Rebuilds only for a different chapter and only after Start has run. Either way, rows up
		// to the newly saved position are then unlocked in place.
		if (chapter != currentChapterNumber && started == 1) {
			chapterNumber = chapter;
			CleanScreen ();
			ReloadWithChapter (chapter);
		}
		if (currentLevelInChapter != GameUtil.CalculateCurrentLevelInChapter ()) {
			currentLevelInChapter = GameUtil.CalculateCurrentLevelInChapter ();
			openLevels (currentLevelInChapter);
		}
	}

	public void CleanScreen () {
		// Destroy takes effect at the end of the frame, so childCount stays the same during the
		// loop and every old row is removed.
		for (int i = 0; i < content.transform.childCount; i++) {
			Destroy (content.transform.GetChild (i).gameObject);
		}
	}

	private void ReloadWithChapter (int chapter) {
		Debug.Log ("ReloadWithChapter");
		first = 1;
		chapterNumber = chapter;
		// Earlier chapters are finished, so every row is open and the complete badge is shown. For
		// the current or a later chapter, Start rebuilds from the saved level, which shows the
		// current chapter.
		if (chapterNumber < GameUtil.CalculateCurrentChapter ()) {
			Debug.Log ("HERE 7");
			int levelsIn = GameUtil.LevelsInChapter(chapterNumber);
			string chapterNameIs = GameUtil.GetChapterName (chapterNumber);
			int cakeNum = GameUtil.GetChapterCakeColor(chapterNameIs);
			int chapterFrosting = GameUtil.GetChapterFrostingColor(chapterNameIs);
			AddLevel (1, cakeNum);
			for (int i = 2; i<=levelsIn; i++) {
				AddLevel (i, cakeNum);
			}
			UpdateFinishedChapterSettings (chapterNameIs, chapterFrosting, levelsIn);
		} else {
			first = 0;
			Start ();
		}
	}

	public void AddLevel (int levelNumber, int cakeNum) {
		GameObject lvl = Instantiate (levelRow);
		lvl.transform.SetParent (this.content.transform);
		// cakeNum is 1-based, so cake index 3 uses cakes[2].
		lvl.GetComponent<LevelRow>().UpdateScreen (false, levelNumber, cakes[cakeNum-1], cakeNum);
	}

	public void AddLockedLevel (int levelNumber, int cakeNum) {
		GameObject lvl = Instantiate (levelRow);
		lvl.transform.SetParent (this.content.transform);
		lvl.GetComponent<LevelRow>().UpdateScreen (true, levelNumber, cakes[cakeNum-1], cakeNum);
		lockedLevels.Add (lvl);
	}

	public void openLevelsAll () {
		for (int i = 0; i < lockedLevels.Count; i++) {
			GameObject lvl = lockedLevels [i];
			int tmpL = lvl.GetComponent<LevelRow> ().GetNumber ();
			Debug.Log ("cN "+tmpL);
			lvl.GetComponent<LevelRow> ().UpdateScreenAgain ();
			// Removing a row shifts the next one into index i, so i-- keeps the loop from skipping
			// it.
			lockedLevels.Remove (lvl);
			i--;
		}
		int levelsIn = GameUtil.LevelsInChapter(chapterNumber);
		// The badge counts positions before the current one: position 4 of 9 shows "3/9".
		badgeLevel.text = (currentLevelInChapter-1) + "/" + levelsIn;
	}

	public void openLevels (int num) {
		for (int i = 0; i < lockedLevels.Count; i++) {
			GameObject lvl = lockedLevels [i];
			int tmpL = lvl.GetComponent<LevelRow> ().GetNumber ();
			Debug.Log ("cN "+tmpL);
			if (tmpL <= num) {
				lvl.GetComponent<LevelRow> ().UpdateScreenAgain ();
				lockedLevels.Remove (lvl);
				i--;
			}
		}
		int levelsIn = GameUtil.LevelsInChapter(chapterNumber);
		badgeLevel.text = (currentLevelInChapter-1) + "/" + levelsIn;
	}

	private void UpdateChapterSettings (string chapterNameIs, int chapterFrosting, int levelsIn) {
		if ((currentLevelInChapter - 1) >= levelsIn) {
			badgeDuring.SetActive (false);
			BadgeComplete.SetActive (true);

			frost.sprite = frostings[chapterFrosting-1];
			chapterNameLabel.text = chapterNameIs;
		} else {
			badgeDuring.SetActive (true);
			BadgeComplete.SetActive (false);
			frost.sprite = frostings[chapterFrosting-1];
			chapterNameLabel.text = chapterNameIs;
			badgeLevel.text = (currentLevelInChapter-1) + "/" + levelsIn;
		}
	}

	private void UpdateFinishedChapterSettings (string chapterNameIs, int chapterFrosting, int levelsIn) {
		badgeDuring.SetActive (false);
		BadgeComplete.SetActive (true);
		frost.sprite = frostings[chapterFrosting-1];
		chapterNameLabel.text = chapterNameIs;
	}

	/// <summary>
	/// Turns the tapped row number into the overall level, so row 5 in chapter 3 becomes 20, and
	/// hands it on with the chapter name shown in the header.
	/// </summary>
	public void MoveFromLevelsToGame (int level) {
		// The shown chapter's number: chapters past 23 share chapter 1's name.
		int realLevel = GameUtil.CalculateRealLevelInChapter (level, chapterNumber);
		BaseController.instance.MoveFromLevelsToGame (realLevel, chapterNameLabel.text);
	}

	public void ChapterUp () {
		isUp = 1;
	}
		
	void OnEnable() {
		// On the first enable Unity calls OnEnable before Start, so the list is built here. When
		// Unity's Start follows, first is already 1 and Start only resets the flags.
		if (first == 0) {
			Start ();
			first = 1;
		}
		// Uses the ChapterUp mark once: opens all rows, blocks touches with dissableTouch until
		// BadgeAnimation ends, and clears isUp.
		if (isUp == 1) {
			openLevelsAll ();
			dissableTouch.SetActive (true);
			Debug.Log ("is up "+isUp);
			BadgeComplete.SetActive (false);
			badgeDuring.SetActive (false);
			StartCoroutine (BadgeAnimation ());
			isUp = 0;
		}
	}

	IEnumerator BadgeAnimation () {
		BadgeComplete.SetActive (false);
		badgeDuring.SetActive (false);
		yield return new WaitForSeconds (.6f);
		Vector3 currentScale = BadgeComplete.transform.localScale;
		// Starts the badge at 2.5 times its size and shrinks it to its normal scale over 0.75 s.
		BadgeComplete.transform.localScale = currentScale * 2.5f;
		BadgeComplete.SetActive (true);
		iTween.ScaleTo(BadgeComplete, iTween.Hash("scale", currentScale, "time", .75f, "easetype", iTween.EaseType.easeInBack));
		// The list swaps to the new chapter only while the next chapter number is at most 45. The
		// header and scroll shrink, and after 1.3 s the list reloads. The header and rows then
		// grow back and the scroll's scale is restored directly.
		if ((chapterNumber+1)<=45) {
			Vector3 headLevelScale = headLevel.transform.localScale;
			Vector3 scrollScale = scroll.transform.localScale;
			Vector3 zeroScale = new Vector3 (0, 0, headLevelScale.z);
			iTween.ScaleTo(headLevel, iTween.Hash("scale", zeroScale, "delay",  (1f),"time", .3f, "easetype", iTween.EaseType.easeInBack));
			iTween.ScaleTo(scroll, iTween.Hash("scale", zeroScale, "delay",  (0.8f),"time", .3f, "easetype", iTween.EaseType.easeInBack));
			yield return new WaitForSeconds (1.3f);
			ReloadChapter (GameUtil.CalculateCurrentChapter());
			iTween.ScaleTo(headLevel, iTween.Hash("scale", headLevelScale, "delay",  (.15f),"time", .3f, "easetype", iTween.EaseType.easeOutBack));
			animateChilds ();
			yield return new WaitForSeconds (.2f);
			scroll.transform.localScale = scrollScale;
			yield return new WaitForSeconds (.2f);
		}
		dissableTouch.SetActive(false);
	}

	public void animateChilds () {
		for (int i = 0; i < content.transform.childCount; i++) {
			Vector3 oldScale = content.transform.GetChild (i).gameObject.transform.localScale;
			Vector3 scale = new Vector3 (0, 0, oldScale.z);
			content.transform.GetChild (i).gameObject.transform.localScale = scale;
			// Row i starts growing after 0.3 + i/20 s: row 0 at 0.3 s, row 8 at 0.7 s.
			iTween.ScaleTo(content.transform.GetChild (i).gameObject, iTween.Hash("scale", oldScale, "delay",  (0.3+(i/20f)),"time", .4f, "easetype", iTween.EaseType.easeOutBack));
		}
	}
}
