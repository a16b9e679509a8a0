/*
 * Keeps the player's progress, coins, timed prompts and per-level word and hint lists in
 * PlayerPrefs, and holds the fixed chapter tables used to build screens. Progress is one stored
 * level counter. The chapter math walks that counter through LevelsInChapter (6 levels in chapter
 * 1, 9 in each later one) to get a chapter and a position inside it. Chapter names map to numbers
 * and to 1-based cake and frosting indexes, all keyed by the name string, so the name tables must
 * spell every name alike. Each timed action stores the second at which it opens again.
 */
using UnityEngine;
using System;

public class GameUtil  {

	static string level = "level";
	/// <summary>
	/// Coins given the first time the balance is read; chapterCoins below is the fixed amount added
	/// per finished chapter.
	/// </summary>
	static int startCoins = 400;
	/// <summary>
	/// Keys of the two comma-joined lists, for words and for hints, kept for the level in play.
	/// </summary>
	const string wordsCompleted = "wordsComp";
	const string hintsCompleted = "hintComp";
	static int chapterCoins = 25;
		

	/// <summary>
	/// Runs once before GameUtil is first used, so GetLevel returns 1 on a fresh install instead of
	/// PlayerPrefs' default 0.
	/// </summary>
	static GameUtil(){
		CheckForStart ();
	}


	private static void CheckForStart() {
		if (!PlayerPrefs.HasKey (level)) {
			PlayerPrefs.SetInt (level, 1);
		}
	}

	public static string GetChapterName (int i) {
		return ChapterName (i);
	}

	/// <summary>
	/// Uses the chapter of the stored level; past chapter 23 ChapterName falls back to chapter 1's
	/// name.
	/// </summary>
	public static string GetCurrentChapterName() { 
		return GetChapterName ( CalculateCurrentChapter()); 
	}

	public static int GetChapterCakeColor (string s) {
		return ChapterCakeColor (s);
	}

	public static int GetChapterFrostingColor (string s) {
		return ChapterFrostingColor (s);
	}

	public static int GetChapterNameToNumber (string s) {
		return ChapterNameToNumber (s);
	}

	public static int GetLevel() {
		return WhatLevel ();
	}

	public static void SetLevelUp () {
		UpdateLevel ();
	}

	/// <summary>
	/// Stores the counter plus one, which can cross a chapter border: going from 6 to 7 moves from
	/// chapter 1, position 6, to chapter 2, position 1.
	/// </summary>
	private static void UpdateLevel() {
		PlayerPrefs.SetInt (level, WhatLevel () + 1);
	}

	private static int WhatLevel () {
		return PlayerPrefs.GetInt (level);
	}

	/// <summary>
	/// Subtracts each chapter's size while the remainder is larger than it. For level 20: 20 &gt; 6
	/// leaves 14 in chapter 2, 14 &gt; 9 leaves 5 in chapter 3, 5 ≤ 9 stops, so 3 is returned. A
	/// level of 0 or less stays in chapter 1.
	/// </summary>
	public static int CalculateCurrentChapter () {
		int amount = GetLevel ();
		int count = 1;
		while (amount > LevelsInChapter(count)) {
			amount = amount - LevelsInChapter(count);
			count++;
		}
		return count;
	}

	/// <summary>
	/// Same walk as CalculateCurrentChapter, but it returns the remainder, so level 20 gives 5. For
	/// any level of at least 1 the result lies between 1 and that chapter's size.
	/// </summary>
	public static int CalculateCurrentLevelInChapter () {
		int amount = GetLevel ();
		int count = 1;
		while (amount > LevelsInChapter(count)) {
			amount = amount - LevelsInChapter(count);
			count++;
		}
		return amount;
	}

	/// <summary>
	/// Turns position l inside chapter cChapter into the overall level by adding the sizes of all
	/// earlier chapters: position 5 in chapter 3 gives 5 + 6 + 9 = 20. A cChapter of 1 or less
	/// returns l unchanged.
	/// </summary>
	public static int CalculateRealLevelInChapter (int l, int cChapter) {
		for (int count = 1; count < cChapter; count++) {
			l += LevelsInChapter (count);
		}
		return l;
	}

	/// <summary>
	/// Inverse of CalculateRealLevelInChapter: overall level 20 in chapter 3 gives 20 - 6 - 9 = 5.
	/// </summary>
	public static int CalculateRealLevelInsideTheChapter (int l, int cChapter) {
		for (int count = 1; count < cChapter; count++) {
			l -= LevelsInChapter (count);
		}
		return l;
	}		

	/// <summary>
	/// Same walk as CalculateCurrentChapter, for any given level instead of the stored one.
	/// </summary>
	public static int CalculateChapterOfLevel (int l) {
		int count = 1;
		while (l > LevelsInChapter(count)) {
			l = l - LevelsInChapter(count);
			count++;
		}
		return count;
	}

	/// <summary>
	/// Chapter 1 is the short one; every other number, including 0 or a negative one, counts as 9
	/// levels.
	/// </summary>
	public static int LevelsInChapter ( int i ) {
		switch (i) {
		case 1: return 6;
		default: return 9;
		}
	}

	/// <summary>
	/// Only chapters 1 to 23 have their own names. Any other number gets chapter 1's name, so its
	/// cake and frosting lookups also fall back to chapter 1's values.
	/// </summary>
	private static string ChapterName ( int i ) {
		switch (i) {
		case 1: return "Pastel de chocolate";
		case 2: return "Brownies de chocolate";
		case 3: return "Pastel de chocolate blanco";
		case 4: return "Cheesecake de capuchino";
		case 5: return "Pastel imposible de elote";
		case 6: return "Pastel Piñata";
		case 7: return "Pastel de chocolate vienés";
		case 8: return "Carlota di limón";
		case 9: return "Pastel frío de café";
		case 10: return "Bizcocho de almendras";
		case 11: return "Pastel imposible";
		case 12: return "Pay de fresa";
		case 13: return "Gelatina de cajeta";
		case 14: return "Gelatina de fresa y avena";
		case 15: return "Pastel red velvet";
		case 16: return "Pan de Plátano";
		case 17: return "Cheesecake de chocolate";
		case 18: return "Pastel lava de chocolate";
		case 19: return "Pastel alemán de chocolate";
		case 20: return "Pastel de chocolate y vanilla";
		case 21: return "Tiramisú";
		case 22: return "Pastel arcoíris";
		case 23: return "Pastel de piña";
		}
		return "Pastel de chocolate";
	}

	/// <summary>
	/// Must match ChapterName exactly, so a shown name maps back to its number. An unknown name
	/// maps to 1.
	/// </summary>
	private static int ChapterNameToNumber ( string s ) {
		switch (s) {
		case "Pastel de chocolate": return 1;
		case "Brownies de chocolate" : return 2;
		case "Pastel de chocolate blanco" : return 3;
		case "Cheesecake de capuchino" : return 4;
		case "Pastel imposible de elote" : return 5;
		case "Pastel Piñata" : return 6;
		case "Pastel de chocolate vienés" : return 7;
		case "Carlota di limón" : return 8;
		case "Pastel frío de café" : return 9;
		case "Bizcocho de almendras" : return 10;
		case "Pastel imposible" : return 11;
		case "Pay de fresa" : return 12;
		case "Gelatina de cajeta" : return 13;
		case "Gelatina de fresa y avena" : return 14;
		case "Pastel red velvet" : return 15;
		case "Pan de Plátano" : return 16;
		case "Cheesecake de chocolate" : return 17;
		case "Pastel lava de chocolate" : return 18;
		case "Pastel alemán de chocolate" : return 19;
		case "Pastel de chocolate y vanilla" : return 20;
		case "Tiramisú" : return 21;
		case "Pastel arcoíris" : return 22;
		case "Pastel de piña" : return 23;
		}
		return 1;
	}

	/// <summary>
	/// Returns a 1-based index into the frosting sprite array; an unknown name gives 6, the same as
	/// chapter 1.
	/// </summary>
	private static int ChapterFrostingColor ( string s ) {
		switch (s) {
		case "Pastel de chocolate": return 6;
		case "Brownies de chocolate": return 6;
		case "Pastel de chocolate blanco" : return 7;
		case "Cheesecake de capuchino" : return 1;
		case "Pastel imposible de elote" : return 1;
		case "Pastel Piñata" : return 5;
		case "Pastel de chocolate vienés" : return 6;
		case "Carlota di limón" : return 5;
		case "Pastel frío de café" : return 1;
		case "Bizcocho de almendras" : return 10;
		case "Pastel imposible" : return 1;
		case "Pay de fresa" : return 5;	
		case "Gelatina de cajeta" : return 1;
		case "Gelatina de fresa y avena" : return 5;
		case "Pastel red velvet" : return 2;
		case "Pan de Plátano" : return 10;
		case "Cheesecake de chocolate" : return 6;
		case "Pastel lava de chocolate" : return 6;
		case "Pastel alemán de chocolate" : return 1;
		case "Pastel de chocolate y vanilla" : return 6;
		case "Tiramisú" : return 6;
		case "Pastel arcoíris" : return 5;
		case "Pastel de piña" : return 5;
		}
		return 6;
	}

	/// <summary>
	/// Returns a 1-based index into the cake sprite array and into TextOnCake; an unknown name
	/// gives 3, the same as chapter 1.
	/// </summary>
	private static int ChapterCakeColor ( string s ) {
		switch (s) {
		case "Pastel de chocolate" : return 3;
		case "Brownies de chocolate" : return 3;
		case "Pastel de chocolate blanco" : return 6;
		case "Cheesecake de capuchino" : return 10;
		case "Pastel imposible de elote" : return 10;
		case "Pastel Piñata" : return 13;
		case "Pastel de chocolate vienés" : return 3;
		case "Carlota di limón" : return 9;
		case "Pastel frío de café" : return 10;
		case "Bizcocho de almendras" : return 12;
		case "Pastel imposible" : return 11;
		case "Pay de fresa" : return 4;
		case "Gelatina de cajeta" : return 11;
		case "Gelatina de fresa y avena" : return 15;
		case "Pastel red velvet" : return 2;
		case "Pan de Plátano" : return 12;
		case "Cheesecake de chocolate" : return 3;
		case "Pastel lava de chocolate" : return 3;
		case "Pastel alemán de chocolate" : return 11;
		case "Pastel de chocolate y vanilla" : return 7;
		case "Tiramisú" : return 7;
		case "Pastel arcoíris" : return 13;
		case "Pastel de piña" : return 9;
		}
		return 3;
	}

	//COMIENZO CONFIGURACIÓN ESCALADOR DE VENTANA

	public static float GetViewScalerX ( int x) {
		return ViewScalerOptionX ( x );
	}

	/// <summary>
	/// Inputs 1 to 5 all give 1.2 and larger inputs give smaller factors. Any input outside 1 to
	/// 15, including 0, gives 0.38.
	/// </summary>
	private static float ViewScalerOptionX ( int x ) {
		switch (x) {
		case 1 : return 1.2f;
		case 2 : return 1.2f;
		case 3 : return 1.2f;
		case 4 : return 1.2f;
		case 5 : return 1.2f;
		case 6 : return 1.01f;
		case 7 : return 0.87f;
		case 8 : return 0.76f;
		case 9 : return 0.67f;
		case 10 : return 0.605f;
		case 11 : return 0.55f;
		case 12 : return 0.504f;
		case 13 : return 0.463f;
		case 14 : return 0.435f;
		case 15 : return 0.405f;
		}
		return 0.38f;
	}

	public static float GetViewScalerY ( int y) {
		return ViewScalerOptionY ( y );
	}

	/// <summary>
	/// Same pattern as ViewScalerOptionX with its own table: 1 to 3 give 1.2, 4 to 13 give smaller
	/// factors, and anything else gives 0.30.
	/// </summary>
	private static float ViewScalerOptionY ( int y ) {
		switch (y) {
		case 1 : return 1.2f;
		case 2 : return 1.2f;
		case 3 : return 1.2f;
		case 4 : return 1.12f;
		case 5 : return 0.9f;
		case 6 : return 0.75f;
		case 7 : return 0.64f;
		case 8 : return 0.56f;
		case 9 : return 0.50f;
		case 10 : return 0.447f;
		case 11 : return 0.405f;
		case 12 : return 0.37f;
		case 13 : return 0.343f;
		}
		return 0.30f;
	}

	//FIN CONFIGURACIÓN ESCALADOR DE VENTANA 


	//VARIABLES VENTANA WORDPICKED



	public static Color TextOnCake (int num) {
		// Picks the level-number colour for a cake index as returned by ChapterCakeColor. Each
		// non-white entry is built with HSV value 1, and indexes outside 1 to 15 get white.
		switch (num) {
		case 1: return Color.white;
		case 2: return Color.HSVToRGB(0.983286905653212f,  0.43921568627450976f, 1);
		case 3: return Color.white;
		case 4: return Color.white;
		case 5: return Color.HSVToRGB(0.06963787579879834f,  0.45098039215686275f, 1);
		case 6: return Color.HSVToRGB(0.030640673535464568f,  0.6549019607843137f, 1);
		case 7: return Color.white;
		case 8: return Color.HSVToRGB(0.07799443040303456f,  0.10980392156862745f, 1);
		case 9: return Color.white;
		case 10: return Color.HSVToRGB(0.07799443040303456f,  0.10980392156862745f, 1);
		case 11: return Color.HSVToRGB(0.07799443040303456f,  0.10980392156862745f, 1);
		case 12: return Color.white;
		case 13: return Color.HSVToRGB(0.07242339576489017f,  0.7607843137254902f, 1);
		case 14: return Color.white;
		case 15: return Color.HSVToRGB(0.9721448398235652f,  0.09019607843137253f, 1);
		default: return Color.white;
		}
	}

	//FIN VENTANA WORD PICKED


	//MONEY 

	public static int GetCoins () {
		return GetCoinsNum ();
	}

	/// <summary>
	/// The chapter argument is ignored. Every finished chapter adds the same chapterCoins.
	/// </summary>
	public static void ChapterEnded (int chapter) {
		SetCoins(chapterCoins);
	}


	/// <summary>
	/// Adds amount to the stored balance; a negative amount lowers it, just as a positive one
	/// passed to UpdateCoinsDec does.
	/// </summary>
	public static void UpdateCoins (int amount) {
		SetCoins(amount);
	}

	public static void UpdateCoinsDec (int amount) {
		SetCoinsDec(amount);
	}

	/// <summary>
	/// The first read creates the "coins" key with startCoins. Until then SetCoins and SetCoinsDec
	/// do nothing, so a read must come first.
	/// </summary>
	private static int GetCoinsNum () {
		if (PlayerPrefs.HasKey ("coins")) {
			return PlayerPrefs.GetInt ("coins");
		} else {
			PlayerPrefs.SetInt ("coins", startCoins);
		}
		return startCoins;
	}

	private static void SetCoins (int num) {
		if (PlayerPrefs.HasKey ("coins")) {
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + num);
		}
	}
		
	/// <summary>
	/// There is no lower bound: subtracting more than the balance stores a negative number.
	/// </summary>
	private static void SetCoinsDec (int num) {
		if (PlayerPrefs.HasKey ("coins")) {
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - num);
		}
	}

	//END MONEY




	//ACTIONS 

	public static bool IsActionAvailable ( string action, int time) {
		// The "<action>_time" key holds the second at which the action opens. The first check only
		// schedules it, "Ad" five minutes ahead and anything else one day ahead, and returns
		// false. Later checks return true once the current time reaches the stored one: with 1000
		// stored, a time of 999 gives false and 1000 gives true.
		if (!PlayerPrefs.HasKey (action+"_time")) {
			if (action.Equals ("Ad")) {
				SetActionTimeAd ( action );
			} else {
				SetActionTime ( action );
			}
			return false;
		}
		int newTime = GetCurrentTime () - GetActionTime(action);
		if (newTime >= 0) 
			return true;
		return false;
	}

	/// <summary>
	/// Unlike IsActionAvailable, a missing key is not created here and gives false, so "daily"
	/// stays closed until DailyForTomorow first stores a time. The result is true only within one
	/// day after the stored time. More than a day past it, the streak resets, the next opening
	/// moves a day ahead and this call still returns false. At exactly 86400 seconds neither branch
	/// applies and false is returned.
	/// </summary>
	public static bool IsActionAvailable24 ( string action, int time) {
		if (!PlayerPrefs.HasKey (action+"_time")) {
			return false;
		}
		int newTime = GetCurrentTime () - GetActionTime(action);
		if (newTime > 86400) {
			ResetDayOnRow ();
			SetActionTime (action);
		}
		if (newTime >= 0 && newTime < 86400) 
			return true;
		return false;
	}

	/// <summary>
	/// Whole seconds from 1970-01-01 to the local clock's current time, cast to int; every stored
	/// action time uses this scale.
	/// </summary>
	public static int GetCurrentTime () {
		TimeSpan t = DateTime.Now.Subtract(new DateTime(1970, 1, 1, 0, 0, 0));
		return (int) t.TotalSeconds;
	}

	public static int GetActionTime ( string action ) {
		return PlayerPrefs.GetInt (action + "_time");
	}

	/// <summary>
	/// Opens the action one day (86400 s) from now.
	/// </summary>
	public static void SetActionTime ( string action ) {
		PlayerPrefs.SetInt (action + "_time", GetCurrentTime () + 24*60*60);
	}

	public static bool CheckDaily () {
		string action = "daily";
		bool isAvailable = false;
		if (IsActionAvailable24 (action, GetCurrentTime ())) {
			isAvailable = true;
		}
		return isAvailable;
	}

	/// <summary>
	/// Once RateAction has stored "Rated5", the rate prompt is never offered again. Before that,
	/// the first check only schedules it a day ahead.
	/// </summary>
	public static bool CheckRate () {
		string action = "rate";
		bool isAvailable = false;
		if (!IsRated ()) {
			if (IsActionAvailable (action, GetCurrentTime ())) {
				isAvailable = true;
			}
		}
		return isAvailable;
	} 

	/// <summary>
	/// Reopens the rate prompt two minutes from now instead of a day.
	/// </summary>
	public static void RateInFew () {
		string action = "rate";
		PlayerPrefs.SetInt (action + "_time", GetCurrentTime () + 2*60);
	}

	public static void RateLater () {
		string action = "rate";
		SetActionTime ( action );
	}

	/// <summary>
	/// Counts the claim toward the streak and locks "daily" for a day. Claimed inside the next
	/// window, the count grows; checked more than a day late, IsActionAvailable24 resets it to 0.
	/// </summary>
	public static void DailyForTomorow () {
		string action = "daily";
		DailyDayOnRow ();
		SetActionTime ( action );
	}

	public static bool IsRated () {
		if (PlayerPrefs.HasKey ("Rated5")) {
			return true;
		}
		return false;
	}

	public static void RateAction () {
		PlayerPrefs.SetInt ("Rated5",1);
	}

	/// <summary>
	/// Starts the streak at 1 when no count is stored yet.
	/// </summary>
	private static void DailyDayOnRow () {
		if (PlayerPrefs.HasKey ("DailyCount")) {
			PlayerPrefs.SetInt ("DailyCount", PlayerPrefs.GetInt ("DailyCount") + 1 );
		} else {
			PlayerPrefs.SetInt ("DailyCount", 1 );
		}
	}

	private static void ResetDayOnRow () {
		PlayerPrefs.SetInt ("DailyCount",0);
	}

	/// <summary>
	/// Returns 0 when no count is stored, as PlayerPrefs.GetInt does for a missing key.
	/// </summary>
	public static int GetDaiesInRow () {
		return PlayerPrefs.GetInt ("DailyCount");
	}

	/// <summary>
	/// Reopens ads 90 seconds from now.
	/// </summary>
	public static void AdInFew () {
		string action = "Ad";
		PlayerPrefs.SetInt (action + "_time", GetCurrentTime () + 90);
	}

	public static bool CheckForAd () {
		if (IsActionAvailable ("Ad", GetCurrentTime ())) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// IsActionAvailable calls this on the first ad check, so ads open five minutes after that
	/// check.
	/// </summary>
	public static void SetActionTimeAd ( string action ) {
		PlayerPrefs.SetInt (action + "_time", GetCurrentTime () + 5*60);
	}

	//END ACTION


	//COMPLETED

	public static void AddWord ( string w ) {
		// PlayerPrefs.GetString gives an empty string for a missing key, so the first word is
		// stored without a leading comma: adding "a" and then "b" stores "a,b". Commas inside a
		// word are not escaped.
		string c = PlayerPrefs.GetString (wordsCompleted);
		if (c.Length > 0) {
			PlayerPrefs.SetString (wordsCompleted, c + "," + w);
		} else {
			PlayerPrefs.SetString (wordsCompleted, w );
		}
	}

	/// <summary>
	/// Creates the key as empty on first read, so later HasKey checks find it.
	/// </summary>
	public static string GetWordsComp () {
		if (PlayerPrefs.HasKey (wordsCompleted)) {
			return PlayerPrefs.GetString (wordsCompleted);
		} else {
			PlayerPrefs.SetString (wordsCompleted, string.Empty);
		}
		return string.Empty;
	}

	/// <summary>
	/// Empties both lists but keeps their keys, so later reads return an empty string.
	/// </summary>
	public static void CleanLevel () {
		PlayerPrefs.SetString (wordsCompleted, string.Empty);
		PlayerPrefs.SetString (hintsCompleted, string.Empty);
	}

	/// <summary>
	/// Same comma joining as AddWord, applied to the hint list.
	/// </summary>
	public static void AddHint ( string w ) {
		string c = PlayerPrefs.GetString (hintsCompleted);
		if (c.Length > 0) {
			PlayerPrefs.SetString (hintsCompleted, c + "," + w);
		} else {
			PlayerPrefs.SetString (hintsCompleted, w );
		}
	}

	public static string GetHintComp () {
		if (PlayerPrefs.HasKey (hintsCompleted)) {
			return PlayerPrefs.GetString (hintsCompleted);
		} else {
			PlayerPrefs.SetString (hintsCompleted, string.Empty);
		}
		return string.Empty;
	}

	//END COMPLETED

}
