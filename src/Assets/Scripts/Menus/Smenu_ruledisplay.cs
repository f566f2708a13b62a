/*
 * Shows one menu setting per object. Each frame, Update compares thingToCheck with a fixed set of
 * keys and mirrors the matching value from GlobalJunk, SResolution, QualitySettings, Polyglot or
 * Kinput. Boolean settings toggle a tick and cross sprite, while the bullet count and win target
 * each pick one of three sprites. Other settings write localized or key text into settingText or
 * settingTextA. Each key uses only the renderers and text it touches, so an object needs just
 * those assigned. The resolution countdown entry also changes GlobalJunk.currentMenu when the
 * countdown ends.
 */
using UnityEngine;
using TMPro;

public class Smenu_ruledisplay : MonoBehaviour
{
	/// <summary>
	/// Selects the setting shown. It must exactly match one of the strings tested in Update; an
	/// unmatched key changes nothing.
	/// </summary>
	public string thingToCheck = "startLoaded";

	/// <summary>
	/// Paired with cross: each boolean entry enables exactly one of the two.
	/// </summary>
	public SpriteRenderer tick;

	public SpriteRenderer cross;

	/// <summary>
	/// Only the bulletcount entry uses these three sprites, and it enables exactly one of them.
	/// </summary>
	public SpriteRenderer one;
	public SpriteRenderer six;
	public SpriteRenderer infinity;

	/// <summary>
	/// Only the wincount entry uses these three tallies.
	/// </summary>
	public SpriteRenderer tally5;
	public SpriteRenderer tally10;
	public SpriteRenderer tally15;

	/// <summary>
	/// settingText (TextMesh) receives the arrow, AI level and level order labels. settingTextA
	/// (TextMeshPro) receives the resolution, countdown, language, quality and key binding text, so
	/// an object needs the text type its key writes to.
	/// </summary>
	public TextMesh settingText;

	public TextMeshPro settingTextA;

	// Use this for initialization
	void Start () 
	{
		
	}

	/// <summary>
	/// Records that the resolution countdown was seen running, so the return to display options
	/// fires once when it ends rather than on every frame it is off.
	/// </summary>
	bool wasCountingDown = false;

	// Update is called once per frame
	void Update () 
	{
		// The checks are separate ifs rather than a chain, but the keys are distinct, so at most
		// one block acts for a given thingToCheck.
		if (thingToCheck == "drawCountdown")
		{
			if (GlobalJunk.countdownToDraw)
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		// Each mapEnabled key reads the mapsEnabled entry at the index written in its name; for
		// example, mapEnabled03 reads index 3.
		if (thingToCheck == "mapEnabled00")
		{
			if (GlobalJunk.mapsEnabled[0])
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "mapEnabled03")
		{
			if (GlobalJunk.mapsEnabled[3])
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "mapEnabled04")
		{
			if (GlobalJunk.mapsEnabled[4])
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "mapEnabled05")
		{
			if (GlobalJunk.mapsEnabled[5])
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "mapEnabled06")
		{
			if (GlobalJunk.mapsEnabled[6])
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "mapEnabled07")
		{
			if (GlobalJunk.mapsEnabled[7])
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "mapEnabled08")
		{
			if (GlobalJunk.mapsEnabled[8])
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "mapEnabled09")
		{
			if (GlobalJunk.mapsEnabled[9])
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "mapEnabled10")
		{
			if (GlobalJunk.mapsEnabled[10])
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "startLoaded")
		{
			// This entry is inverted: the tick shows when guns do not start unloaded.
			if (GlobalJunk.startWithUnloadedGuns == false)
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "shootFoot")
		{
			if (GlobalJunk.earlyDrawShootFoot == true)
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "loseBullets")
		{
			if (GlobalJunk.earlyDrawLoseAllBullets == true)
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "backfire")
		{
			if (GlobalJunk.earlyDrawBackfire == true)
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		// Any maxBullets value other than 6 or 1 shows the infinity sprite.
		if (thingToCheck == "bulletcount")
		{
			if (GlobalJunk.maxBullets == 6)
			{
				six.enabled = true;
				one.enabled = false;
				infinity.enabled = false;
			}
			else if (GlobalJunk.maxBullets == 1)
			{
				six.enabled = false;
				one.enabled = true;
				infinity.enabled = false;
			}
			else
			{
				six.enabled = false;
				one.enabled = false;
				infinity.enabled = true;
			}
		}

		// Any targetScore value other than 5 or 10 falls through to the 15 tally.
		if (thingToCheck == "wincount")
		{
			if (GlobalJunk.targetScore == 5)
			{
				tally5.enabled = true;
				tally10.enabled = false;
				tally15.enabled = false;
			}
			else if (GlobalJunk.targetScore == 10)
			{
				tally5.enabled = false;
				tally10.enabled = true;
				tally15.enabled = false;
			}
			else
			{
				tally5.enabled = false;
				tally10.enabled = false;
				tally15.enabled = true;
			}
		}

		if (thingToCheck == "muteMusic")
		{
			if (GlobalJunk.muteMusic)
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "grainEffect")
		{
			if (GlobalJunk.grainEffect)
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "dimMusic")
		{
			if (GlobalJunk.dimMusic)
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "hideHelp")
		{
			if (GlobalJunk.hideHelpText)
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "requireFullReload")
		{
			if (GlobalJunk.requireFullReload)
			{
				tick.enabled = true;
				cross.enabled = false;
			}
			else
			{
				tick.enabled = false;
				cross.enabled = true;
			}
		}

		if (thingToCheck == "directionArrows")
		{
			// pointerArrowSetting values 0 to 2 each set a label; any other value leaves the
			// previous text in place.
			if (GlobalJunk.pointerArrowSetting == 0)
			{
				settingText.text = Polyglot.GetString("M_BEFOREDRAWS");
			}

			if (GlobalJunk.pointerArrowSetting == 1)
			{
				settingText.text = Polyglot.GetString("M_ALWAYSENABLED");
			}

			if (GlobalJunk.pointerArrowSetting == 2)
			{
				settingText.text = Polyglot.GetString("M_DISABLED");
			}
		}

		if (thingToCheck == "aiLevel")
		{
			// aiLevel values 0 to 4 map in order to the five difficulty strings; any other value
			// leaves the text unchanged.
			if (GlobalJunk.aiLevel == 0)
			{
				settingText.text = Polyglot.GetString("M_VEASY");
			}

			if (GlobalJunk.aiLevel == 1)
			{
				settingText.text = Polyglot.GetString("M_EASY");
			}

			if (GlobalJunk.aiLevel == 2)
			{
				settingText.text = Polyglot.GetString("M_NORMAL");
			}

			if (GlobalJunk.aiLevel == 3)
			{
				settingText.text = Polyglot.GetString("M_DIFFICULT");
			}

			if (GlobalJunk.aiLevel == 4)
			{
				settingText.text = Polyglot.GetString("M_VDIFFICULT");
			}
		}

		if (thingToCheck == "levelOrder")
		{
			// The sequential label is written first and replaced when random map order is on.
			settingText.text = Polyglot.GetString("M_SEQUENTIAL");
			if (GlobalJunk.randomMapOrder)
			{	
				settingText.text = Polyglot.GetString("M_RANDOM");
			}
		}

		if (thingToCheck == "fullscreenres")
		{
			// The text is read again each frame, so it follows whatever
			// SResolution.HighlightedFull returns.
			settingTextA.text = SResolution.HighlightedFull();
		}
		
		if (thingToCheck == "windowres")
		{
			settingTextA.text = SResolution.HighlightedWindow();
		}

		if (thingToCheck == "resolutionCountdown")
		{
			// Seconds are rounded up, so 2.3 remaining shows as 3. This sentence is fixed English
			// and is not looked up through Polyglot.
			settingTextA.text = Mathf.CeilToInt(SResolution.screenResetTime) + " seconds until resolution reverts to old setting.";
			
			if (SResolution.resetCountdown)
			{
				wasCountingDown = true;
			}

			// On the first frame the countdown is off after having run, the menu returns to
			// display options and the flag clears.
			if (SResolution.resetCountdown == false && wasCountingDown)
			{
				GlobalJunk.currentMenu = "displayoptions";
				wasCountingDown = false;
			}
		}

		if (thingToCheck == "language")
		{
			// Shows the name of the current language, taken from its LANG_NAME string.
			settingTextA.text = Polyglot.GetString("LANG_NAME");
		}

		if (thingToCheck == "quality")
		{
			// Read each frame, so a quality change made elsewhere through QualitySettings shows at
			// once.
			int qualityLevel = QualitySettings.GetQualityLevel();

			// "?" remains for any quality level outside 0 to 5.
			settingTextA.text = "?";
			
			if (qualityLevel == 0) 
			{
				settingTextA.text = Polyglot.GetString("Q_FASTEST");
			}

			if (qualityLevel == 1) 
			{
				settingTextA.text = Polyglot.GetString("Q_FAST");
			}

			if (qualityLevel == 2) 
			{
				settingTextA.text = Polyglot.GetString("Q_SIMPLE");
			}

			if (qualityLevel == 3) 
			{
				settingTextA.text = Polyglot.GetString("Q_GOOD");
			}

			if (qualityLevel == 4) 
			{
				settingTextA.text = Polyglot.GetString("Q_BEAUTIFUL");
			}

			if (qualityLevel == 5) 
			{
				settingTextA.text = Polyglot.GetString("Q_FANTASTIC");
			}
		}

		if (thingToCheck == "KeyMoveA")
		{
			// Each binding has an A and a B entry, which differ only in the boolean passed to
			// Kinput.GetKeyString for the same action name.
			settingTextA.text = Kinput.GetKeyString("Move", true);
		}

		if (thingToCheck == "KeyMoveB")
		{
			settingTextA.text = Kinput.GetKeyString("Move", false);
		}

		if (thingToCheck == "KeyReloadA")
		{
			settingTextA.text = Kinput.GetKeyString("Reload", true);
		}

		if (thingToCheck == "KeyReloadB")
		{
			settingTextA.text = Kinput.GetKeyString("Reload", false);
		}

		if (thingToCheck == "KeyShootFastA")
		{
			settingTextA.text = Kinput.GetKeyString("ShootFast", true);
		}

		if (thingToCheck == "KeyShootFastB")
		{
			settingTextA.text = Kinput.GetKeyString("ShootFast", false);
		}

		if (thingToCheck == "KeyShootSlowA")
		{
			settingTextA.text = Kinput.GetKeyString("ShootSlow", true);
		}

		if (thingToCheck == "KeyShootSlowB")
		{
			settingTextA.text = Kinput.GetKeyString("ShootSlow", false);
		}

		if (thingToCheck == "KeyUpA")
		{
			settingTextA.text = Kinput.GetKeyString("up", true);
		}

		if (thingToCheck == "KeyUpB")
		{
			settingTextA.text = Kinput.GetKeyString("up", false);
		}

		if (thingToCheck == "KeyDownA")
		{
			settingTextA.text = Kinput.GetKeyString("down", true);
		}

		if (thingToCheck == "KeyDownB")
		{
			settingTextA.text = Kinput.GetKeyString("down", false);
		}

		if (thingToCheck == "KeyLeftA")
		{
			settingTextA.text = Kinput.GetKeyString("left", true);
		}

		if (thingToCheck == "KeyLeftB")
		{
			settingTextA.text = Kinput.GetKeyString("left", false);
		}

		if (thingToCheck == "KeyRightA")
		{
			settingTextA.text = Kinput.GetKeyString("right", true);
		}

		if (thingToCheck == "KeyRightB")
		{
			settingTextA.text = Kinput.GetKeyString("right", false);
		}
	}
}
