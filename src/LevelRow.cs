/*
 * Shows one level entry, either a cake sprite or a lock, with the level number tinted to suit the
 * cake. A tap passes the number to the LevelController four parents up.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelRow : MonoBehaviour {
	
	public GameObject lockCake,cake;
	public Text LevelNum;

	public LevelRow () {
	}
		
	public void UpdateScreen (bool isLock, int LevelNumber,Sprite cakeImg, int cakeNum) {
		cake.GetComponent<Image> ().sprite = cakeImg;
		if (isLock) {
			cake.SetActive (false);
			lockCake.SetActive (true);
		} else {
			lockCake.SetActive (false);
			cake.SetActive (true);
		}
		LevelNum.text = string.Empty + LevelNumber;
		LevelNum.color = GameUtil.TextOnCake(cakeNum);
	}

	public int GetNumber () {
		// The label holds only the number, so the label text doubles as the row's level.
		return int.Parse(LevelNum.text);
	}

	public void UpdateScreenAgain (){
		lockCake.SetActive (false);
		cake.SetActive (true);
	}

	public void MoveFromLevelsToGame () {
		this.transform.parent.parent.parent.parent.GetComponent<LevelController> ().MoveFromLevelsToGame (int.Parse(LevelNum.text));
	} 
		



}
