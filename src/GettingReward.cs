/*
 * Plays a short reward popup and then removes itself. On Start the background pops in while the
 * word and the coin grow, and after about two seconds all three shrink away. The background's
 * shrink ends at about 2.45 s by calling OnMoveComplete. That refreshes the coins through
 * BaseController and destroys the popup 0.1 s later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GettingReward : MonoBehaviour {

	public GameObject back,word,coin;

	public GettingReward () {

	}

	public void Start () {
		Debug.Log ("HERE START");
		AnimateBackColorFadeIn ();
		WordAnimation ();
		CoinAnimation ();
	}


	void AnimateBackColorFadeIn()
	{

		// Keeps the scale set on the object, drops it to zero and tweens back to it, so the popup
		// grows into its set size.
		Vector3 oldScale = back.transform.localScale;
		back.transform.localScale = new Vector3 (0, 0, 1);
		iTween.ScaleTo(back, iTween.Hash("scale", oldScale, "time", .25f, "easetype", iTween.EaseType.easeOutBack));


		// The only tween with oncomplete, so its end calls OnMoveComplete here, which
		// updates coins and removes the popup.
		iTween.ScaleTo(back, iTween.Hash("x", 0, "y", 0, "delay", (2.2f), "time", .25f, "oncomplete", "OnMoveComplete", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInBack));

		iTween.ScaleTo(word, iTween.Hash("x", 0f, "y", 0f, "time", .25f, "delay",  (2.1f), "easetype", iTween.EaseType.easeInBack));
	}

	IEnumerator AnimateBackColorFadeOut()
	{
		yield return new WaitForSeconds (2.45f);
		iTween.ScaleTo(word, iTween.Hash("x", 0f, "y", 0f, "time", .3f, "easetype", iTween.EaseType.easeInSine));
		yield return new WaitForSeconds (.15f);

	}

	void WordAnimation () {
		iTween.ScaleTo(word, iTween.Hash("x", .011f, "y", .011f, "time", .35f, "easetype", iTween.EaseType.easeInOutSine));
	}

	void CoinAnimation () {
		iTween.ScaleTo(coin, iTween.Hash("x", .7f, "y", .7f, "time", .35f, "delay", .1f,"easetype", iTween.EaseType.easeInOutSine));
		iTween.ScaleTo(coin, iTween.Hash("x", 0f, "y", 0f, "time", .35f,"delay", 2f, "easetype", iTween.EaseType.easeInOutSine));
	}

	/// <summary>
	/// When started, waits 2.4 s, plays the coin burst and its sound, and ends the burst 0.65 s
	/// later.
	/// </summary>
	IEnumerator chowSpark() {
		yield return new WaitForSeconds (2.4f);
		BaseController.instance.CoinsExplade ();
		AudioController.instance.coin ();
		yield return new WaitForSeconds (0.65f);
		BaseController.instance.CoinsExpladeEnded ();
	}

	public void OnMoveComplete()
	{
		BaseController.instance.UpdateCoins();
		StartCoroutine (destroyView ());
	}

	IEnumerator destroyView () {
		yield return new WaitForSeconds (0.1f);
		Destroy(this.gameObject);
	}


}
