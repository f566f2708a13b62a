/*
 * Draws the pre-match menu with Unity's immediate-mode GUI and writes each choice straight into
 * static GlobalJunk fields, which stay set when the level loads. OnGUI runs on every GUI event, so
 * a button changes its value once per click, and the clamps after it reapply on every pass. Update
 * runs alongside it, fading the shared music source toward a fixed volume and setting showDebug
 * from the space key, which decides whether OnGUI draws the right-hand options panel.
 */
using UnityEngine;

public class MatchSetup : MonoBehaviour 
{

	/// <summary>
	/// Set again by Update every frame; true only while space is held.
	/// </summary>
	bool showDebug;
	
	void OnGUI()
	{
		GUILayout.Label ("~ Robin's shooty game ~");
		GUILayout.Label ("");
		GUILayout.Label ("Make sure all pads are plugged in before starting the game");
		GUILayout.Label ("pads must be xbox360 controllers for now - no other mapping yet");
		GUILayout.Label ("-");
		GUILayout.Label ("<i>This build is private, don't spread it plz! (the music is way copyrighted!)</i>");
		GUILayout.Label ("<i>The name will probably change when I think of something cooler</i>");
		GUILayout.Label ("");
		GUILayout.Label ("~~~~~ Game Set-Up: ~~~~~");
		GUILayout.BeginHorizontal();
		if (GUILayout.Button ("<"))
		{
			GlobalJunk.playercount --;
		}
		// Clamped after the button on every pass, so the count stays within MIN_PLAYERS to
		// MAX_PLAYERS, 2 to 4.
		if (GlobalJunk.playercount < MIN_PLAYERS)
		{
			GlobalJunk.playercount = MIN_PLAYERS;
		}
		GUILayout.Label (GlobalJunk.playercount.ToString() + " Players");
		if (GUILayout.Button (">"))
		{
			GlobalJunk.playercount ++;
		}
		if (GlobalJunk.playercount > MAX_PLAYERS)
		{
			GlobalJunk.playercount = MAX_PLAYERS;
		}
		GUILayout.EndHorizontal ();
		GUILayout.BeginHorizontal();
		if (GUILayout.Button ("<"))
		{
			GlobalJunk.mapType --;
		}
		// Map type runs from -1 (random) to MAX_MAP_TYPE and wraps both ways: pressing < at -1
		// gives -2, which becomes 8, and pressing > at 8 gives 9, which becomes -1 further down.
		if (GlobalJunk.mapType < -1)
		{
			GlobalJunk.mapType = MAX_MAP_TYPE;
		}
		if (GlobalJunk.mapType == -1)
		{
			GUILayout.Label ("Map: Random");
		}
		if (GlobalJunk.mapType == 0)
		{
			GUILayout.Label ("Map: Quick Duel");
		}
		if (GlobalJunk.mapType == 1)
		{
			GUILayout.Label ("Map: Quick Truel");
		}
		if (GlobalJunk.mapType == 2)
		{
			GUILayout.Label ("Map: Quick Quel");
		}
		if (GlobalJunk.mapType == 3)
		{
			GUILayout.Label ("Map: Tri_subdivided");
		}
		if (GlobalJunk.mapType == 4)
		{
			GUILayout.Label ("Map: Hexarena");
		}
		if (GlobalJunk.mapType == 5)
		{
			GUILayout.Label ("Map: Quad_extruded");
		}
		if (GlobalJunk.mapType == 6)
		{
			GUILayout.Label ("Map: Octagon");
		}
		if (GlobalJunk.mapType == 7)
		{
			GUILayout.Label ("Map: Chess");
		}
		if (GlobalJunk.mapType == 8)
		{
			GUILayout.Label ("Map: Check");
		}
		if (GUILayout.Button (">"))
		{
			GlobalJunk.mapType ++;
		}
		if (GlobalJunk.mapType > MAX_MAP_TYPE)
		{
			GlobalJunk.mapType = -1;
		}
		GUILayout.EndHorizontal ();
		GUILayout.Label ("");
		GUILayout.Label ("~~~~~ Play: ~~~~~");
		// Map types 0, 1 and 2 each need an exact player count (2, 3 and 4); the other map types
		// accept any count in the clamped range.
		bool mapOK = true;
		if (GlobalJunk.mapType == 0 && GlobalJunk.playercount != 2)
		{
			mapOK = false;
		}
		if (GlobalJunk.mapType == 1 && GlobalJunk.playercount != 3)
		{
			mapOK = false;
		}
		if (GlobalJunk.mapType == 2 && GlobalJunk.playercount != 4)
		{
			mapOK = false;
		}
		if (!mapOK)
		{
			GUILayout.Label ("\nTHIS MAP DOESN'T SUPPORT " + GlobalJunk.playercount.ToString() + " PLAYERS\n");
		}
		else if (GUILayout.Button ("\nSTART GAME\n"))
		{
			// Every win tally is cleared before the named level loads, so wins from an earlier
			// match do not carry into the new one.
			for (int i = 0; i < GlobalJunk.winCount.Length; i++)
			{
				GlobalJunk.winCount[i] = 0;
			}
			Application.LoadLevel ("asdf");
		}
		if (GUILayout.Button ("QUIT D:"))
		{
			Application.Quit ();
		}
		GUILayout.Label ("");
		
		// The panel covers the right third of the screen: at 1920 pixels wide it starts at x =
		// 1280 and is 640 wide.
		GUILayout.BeginArea (new Rect (Screen.width - Screen.width / 3, 0, Screen.width / 3, Screen.height));
		if (showDebug == false)
		{
			GUILayout.Label ("<i>~ { hold space for extra options } ~</i>");
		}
		else
		{
			GUILayout.Label ("~~~~~ Debug/testing/variant Options: ~~~~~");
			string bullets = "Bullets: infinite";
			// Any maxBullets value other than 1 or 6 gets the infinite label.
			if (GlobalJunk.maxBullets == 1)
			{
				bullets = "Bullets: 1 then reload";
			}
			if (GlobalJunk.maxBullets == 6)
			{
				bullets = "Bullets: 6 then reload";
			}
			if (GUILayout.Button (bullets))
			{
				// Clicks cycle -1 to 6 to 1 and back to -1; any other starting value goes to -1.
				if (GlobalJunk.maxBullets == -1)
				{
					GlobalJunk.maxBullets = 6;
				}
				else if (GlobalJunk.maxBullets == 6)
				{
					GlobalJunk.maxBullets = 1;
				}
				else
				{
					GlobalJunk.maxBullets = -1;
				}
			} 
			GUILayout.BeginHorizontal ();
			if (GUILayout.Button ("<"))
			{
				GlobalJunk.targetScore --;
			}
			// Kept at or above MIN_POINTS, which is 1.
			if (GlobalJunk.targetScore < MIN_POINTS)
			{
				GlobalJunk.targetScore = MIN_POINTS;
			}
			GUILayout.Label ("Target score: " + GlobalJunk.targetScore.ToString());
			if (GUILayout.Button (">"))
			{
				GlobalJunk.targetScore ++;
			}
			GUILayout.EndHorizontal ();
			GlobalJunk.startWithUnloadedGuns = GUILayout.Toggle (GlobalJunk.startWithUnloadedGuns, "Start with unloaded guns");
			GlobalJunk.cantStandOnCorpses = GUILayout.Toggle (GlobalJunk.cantStandOnCorpses, "Can't stand over dead bodies");
			GlobalJunk.stalling = GUILayout.Toggle (GlobalJunk.stalling, "Failed moves stall you");
			GlobalJunk.friendlyFireDisabled = GUILayout.Toggle (GlobalJunk.friendlyFireDisabled, "Disable friendly fire.");
			GlobalJunk.muteMusic = GUILayout.Toggle (GlobalJunk.muteMusic, "Mute Music (shortcut: M)");
			GlobalJunk.hideHelpText = GUILayout.Toggle (GlobalJunk.hideHelpText, "Hide help text");
			GUILayout.Label ("");
			GUILayout.Label ("Shoot early penalties:");
			GlobalJunk.earlyDrawLoseAllBullets = GUILayout.Toggle (GlobalJunk.earlyDrawLoseAllBullets, "Lose all bullets");
			GlobalJunk.earlyDrawShootFoot = GUILayout.Toggle (GlobalJunk.earlyDrawShootFoot, "Shoot self in foot");
			GlobalJunk.earlyDrawBackfire = GUILayout.Toggle (GlobalJunk.earlyDrawBackfire, "Gun backfires (instant death)");
		}
		GUILayout.EndArea ();
	}

	const int MIN_POINTS = 1;
	const int MIN_PLAYERS = 2;
	const int MAX_PLAYERS = 4;
	const int MAX_MAP_TYPE = 8;

	void Update()
	{
		// Relies on GlobalJunk.music having been assigned in MusicScript.Awake. Each frame closes
		// part of the gap to 0.6: at 60 fps the factor is about 0.033, so a volume of 0 rises to
		// about 0.02.
		GlobalJunk.music.volume = Mathf.Lerp (GlobalJunk.music.volume, 0.6f, Time.deltaTime * 2);
		showDebug = false;
		if (Input.GetKey (KeyCode.Space))
		{
			showDebug = true;
		}
	}
}
