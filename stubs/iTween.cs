// Stand-in for iTween, the tween package for Unity, which no registry serves: ScaleTo with the keys
// that the game passes, played linearly by Engine. Not the real package.
using System;
using System.Collections;
using UnityEngine;

public class iTween {

	public enum EaseType { easeInBack, easeOutBack, easeInOutSine, easeInSine }

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table [args [i]] = args [i + 1];
		}
		return table;
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		Engine.Begin (true, target, Scale (target, args));
	}

	/// <summary>
	/// Starts after the delay from the scale the object has then and reaches the target after
	/// "time". At its end it calls the method named by "oncomplete" on the oncompletetarget's
	/// components.
	/// </summary>
	static IEnumerator Scale (GameObject target, Hashtable args) {
		yield return new WaitForSeconds (Convert.ToSingle (args ["delay"]));
		Vector3 from = target.transform.localScale, to = from;
		if (args ["scale"] is Vector3 scale) {
			to = scale;
		}
		if (args.ContainsKey ("x")) {
			to.x = Convert.ToSingle (args ["x"]);
		}
		if (args.ContainsKey ("y")) {
			to.y = Convert.ToSingle (args ["y"]);
		}
		float begin = Engine.time, time = Convert.ToSingle (args ["time"]);
		for (float k = 0; k < 1; ) {
			yield return null;
			k = Math.Min (1, (Engine.time - begin) / time);
			target.transform.localScale = new Vector3 (from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
		}
		if (args ["oncomplete"] is string method && args ["oncompletetarget"] is GameObject done) {
			foreach (Component c in done.components.ToArray ()) {
				c.Call (method);
			}
		}
	}
}
