/*
 * Holds static game settings and match state shared across scenes. SaveSettings and LoadSettings
 * persist a subset of them through PlayerPrefs as integers, with flags stored as 1 or 0. Fields
 * not written there, such as playercount, mapType or strangerUnlocked, reset whenever the static
 * state is reinitialised.
 */
using UnityEngine;

public static class GlobalJunk {
	// game setup
	public static string currentMenu = "pressstart";
	public static int playercount = 2;
	/// <summary>
	/// One win counter per player, for up to 4 players.
	/// </summary>
	public static int[] winCount = new int[4];
	public static int[] playerCharacters = new int[0];
	public static GamepadSlot[] playerGamepadSlots = new GamepadSlot[0];
	public static bool useDefaultPlayerSetup = true;
	public static UpdateCheck updateChecker;

	public static int aiLevel = 2;
	public static bool muteMusic = false;
	public static bool requireFullReload = false;
	public static bool firstRound = false;
	public static bool attractMode = false;
	public static int[] lastCharaSelected;
	/// <summary>
	/// -1 is taken to mean a random map, per its comment.
	/// </summary>
	public static int mapType = -1; // random
	/// <summary>
	/// One flag per map, persisted under keys mapEnabled_0 through mapEnabled_10.
	/// </summary>
	public static bool[] mapsEnabled = new bool[11] {
		true,true,true,
		true,true,true,
		true,true,true,
		true,true

	};
	public static bool randomMapOrder = true;
	public static int lastMap = -1;
	/// <summary>
	/// Fills the 12 entries by cycling 0 to 5, giving [0,1,2,3,4,5,0,1,2,3,4,5].
	/// </summary>
	static void InitLastCharaSelected() {
		lastCharaSelected = new int[12];
		int cycle = 0;
		for (int i=0; i<lastCharaSelected.Length; i++) {
			lastCharaSelected[i] = cycle;
			cycle += 1;
			if (cycle > 5) cycle = 0;
		}
	}

	/// <summary>
	/// Builds the array on first use. Slot values start at 1, so slot 1 reads index 0, and a slot
	/// outside 1 to 12 throws.
	/// </summary>
	public static int GetLastCharaSelected(GamepadSlot slot) {
		if (lastCharaSelected == null) {InitLastCharaSelected();}
		return lastCharaSelected[((int) slot) - 1];
	}

	public static void SetLastCharaSelected(GamepadSlot slot, int chara) {
		if (lastCharaSelected == null) {InitLastCharaSelected();}
		lastCharaSelected[((int) slot) - 1] = chara;
	}

	public static AudioSource music;

	public static MatchManager match;

	/// <summary>
	/// Indexes 0 to 6 have names; any other index returns "????".
	/// </summary>
	public static string GetName(int charaIndex) {
		if (charaIndex==0) {
			return "THE REBEL";
		} else if (charaIndex==1) {
			return "THE SCOUNDREL";
		} else if (charaIndex==2) {
			return "THE PATRIOT";
		} else if (charaIndex==3) {
			return "THE WIDOW";
		} else if (charaIndex==4) {
			return "THE BARON";
		} else if (charaIndex==5) {
			return "THE LAW";
		} else if (charaIndex==6) {
			return "THE STRANGER";
		} else {
			return "????";
		}
	}
	public static bool countdownToDraw = false;
	public static bool earlyDrawLoseAllBullets = false;
	public static bool earlyDrawShootFoot = true;
	public static bool earlyDrawBackfire = false;
	public static int pointerArrowSetting = 0;
	public static int maxBullets = 6;
	public static bool startWithUnloadedGuns = false;
	public static bool friendlyFireDisabled = true;
	public static int targetScore = 5;
	public static bool hideHelpText = false;
	public static bool grainEffect = false;
	public static bool dimMusic = true;
	public static bool cantStandOnCorpses = false;
	public static bool stalling = false;
	public static bool strangerUnlocked = false;


	/// <summary>
	/// Each flag is first written as 1 and then overwritten with 0 when false, so the stored value
	/// ends up 1 or 0. Integer settings are stored as they are.
	/// </summary>
	static public void SaveSettings() {
		PlayerPrefs.SetInt("muteMusic",1); if (!muteMusic) {PlayerPrefs.SetInt("muteMusic",0);}
		PlayerPrefs.SetInt("earlyDrawLoseAllBullets",1); if (!earlyDrawLoseAllBullets) {PlayerPrefs.SetInt("earlyDrawLoseAllBullets",0);}
		PlayerPrefs.SetInt("earlyDrawShootFoot",1); if (!earlyDrawShootFoot) {PlayerPrefs.SetInt("earlyDrawShootFoot",0);}
		PlayerPrefs.SetInt("earlyDrawBackfire",1); if (!earlyDrawBackfire) {PlayerPrefs.SetInt("earlyDrawBackfire",0);}

		PlayerPrefs.SetInt("requireFullReload",1); if (!requireFullReload) {PlayerPrefs.SetInt("requireFullReload",0);}
		PlayerPrefs.SetInt("randomMapOrder",1); if (!randomMapOrder) {PlayerPrefs.SetInt("randomMapOrder",0);}

		for (int i=0; i<mapsEnabled.Length; i++) {
			PlayerPrefs.SetInt("mapEnabled_"+i.ToString(),1); if (!mapsEnabled[i]) {PlayerPrefs.SetInt("mapEnabled_"+i.ToString(),0);}
		}

		PlayerPrefs.SetInt("aiLevel",aiLevel);

		// Stored under the key "drawCountdown", not under the field's own name.
		PlayerPrefs.SetInt("drawCountdown",1); if (!countdownToDraw) {PlayerPrefs.SetInt("drawCountdown",0);}
		PlayerPrefs.SetInt("maxBullets",maxBullets);

		PlayerPrefs.SetInt("startWithUnloadedGuns",1); if (!startWithUnloadedGuns) {PlayerPrefs.SetInt("startWithUnloadedGuns",0);}

		PlayerPrefs.SetInt("targetScore",targetScore);

		PlayerPrefs.SetInt("hideHelpText",1); if (!hideHelpText) {PlayerPrefs.SetInt("hideHelpText",0);}
		PlayerPrefs.SetInt("grainEffect",1); if (!grainEffect) {PlayerPrefs.SetInt("grainEffect",0);}
		PlayerPrefs.SetInt("dimMusic",1); if (!dimMusic) {
			PlayerPrefs.SetInt("dimMusic",0);
		}
		
		PlayerPrefs.SetInt("pointerArrowSetting",pointerArrowSetting);


	}
	/// <summary>
	/// Each missing key falls back to the default given here, which can differ from the field's
	/// starting value: with no stored data, grainEffect loads as true although the field starts
	/// false.
	/// </summary>
	static public void LoadSettings() {
		muteMusic = (PlayerPrefs.GetInt("muteMusic",0) == 1);
		earlyDrawLoseAllBullets = (PlayerPrefs.GetInt("earlyDrawLoseAllBullets",0) == 1);
		earlyDrawShootFoot = (PlayerPrefs.GetInt("earlyDrawShootFoot",1) == 1);
		earlyDrawBackfire = (PlayerPrefs.GetInt("earlyDrawBackfire",0) == 1);

		requireFullReload = (PlayerPrefs.GetInt("requireFullReload",0) == 1);
		randomMapOrder = (PlayerPrefs.GetInt("randomMapOrder",1) == 1);


		for (int i=0; i<mapsEnabled.Length; i++) {
			mapsEnabled[i] = (PlayerPrefs.GetInt("mapEnabled_"+i.ToString(),1) == 1);
		}
		
		aiLevel = PlayerPrefs.GetInt("aiLevel",2);
		
		countdownToDraw = (PlayerPrefs.GetInt("drawCountdown",0) == 1);
		// Uses the current value as the default, so a missing key leaves maxBullets as it is.
		// targetScore below works the same way.
		maxBullets = PlayerPrefs.GetInt("maxBullets",maxBullets);

		startWithUnloadedGuns = (PlayerPrefs.GetInt("startWithUnloadedGuns",0) == 1);
		
		targetScore = PlayerPrefs.GetInt("targetScore",targetScore);

		hideHelpText = (PlayerPrefs.GetInt("hideHelpText",0) == 1);
		
		
		grainEffect = (PlayerPrefs.GetInt("grainEffect",1) == 1);
		dimMusic = (PlayerPrefs.GetInt("dimMusic",1) == 1);
		pointerArrowSetting = (PlayerPrefs.GetInt("pointerArrowSetting",0));



	}

}
