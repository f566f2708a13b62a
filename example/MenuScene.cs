// MenuScene: the title screen and the menus, each at its own place with its camera target, and the player select.
using System.Collections.Generic;
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// Shared by MenuScene and Menu. MenuScene sets menuCam and resets menuX to 0 before any Menu
	/// call; each Menu then reads menuCam and advances menuX by 100. Menus therefore line up along
	/// x at 0, 100, 200, and so on, in creation order.
	/// </summary>
	static Transform menuCam;
	static float menuX;

	/// <summary>
	/// The order is shared: the player select's charaRenderers and the match player's
	/// characterMeshRenderers are both built by index from this array.
	/// </summary>
	static readonly string[] characterNames = { "rebel", "scoundrel", "patriot", "widow", "baron", "law", "stranger" };

	/// <summary>
	/// Builds the camera, music and resolution object, then each menu in turn. Menu relies on
	/// menuCam and menuX being set first.
	/// </summary>
	static void MenuScene()
	{
		GameObject camObj = Make("Main Camera", null, 0f, 0f, -10f);
		camObj.tag = "MainCamera";
		Camera cam = camObj.AddComponent<Camera>();
		// The same camera gets a NoiseEffect, which is also handed to its MenuCamScript.
		camObj.AddComponent<MenuCamScript>().noise = camObj.AddComponent<NoiseEffect>();
		menuCam = camObj.transform;
		menuX = 0f;
		Music();
		Make("SResolution", null).AddComponent<SResolution>();

		// The "ESC: BACK" hint is a root label with a MenuViewAligner. It is given the camera, a
		// position of (0.1, 0.04), and a 100 by 100 screen collider 5 units in front of the
		// camera.
		MenuViewAligner hint = Label("ESC: BACK", null, 0f, 0f).gameObject.AddComponent<MenuViewAligner>();
		hint.pos = new Vector3(0.1f, 0.04f, 0f);
		hint.x = hint.y = true;
		hint.cam = cam;
		hint.screenCollision = Box(Make("screen", camObj.transform, 0f, 0f, 5f), 100f, 100f);

		// pressstart is created first, so it sits at x 0. Its start action leads to main and it
		// has no back action.
		SMenu pressstart = Menu("pressstart", "", "GOTOmain");
		Label("S H O O T - O U T", pressstart.transform, 0f, 2.5f);
		Label("PRESS START", pressstart.transform, 0f, -2f);
		Make("(windmill)", pressstart.transform, 4f, 0f).AddComponent<MeshRenderer>().gameObject.AddComponent<Rotater>().rot = new Vector3(0f, 30f, 0f);

		// Each main item's select action names its target menu. QUIT uses QUITGAME instead of a
		// GOTO action.
		Menu("main", "GOTOpressstart", "",
			Item("PLAY", "GOTOplay"),
			Item("RULES", "GOTOrules"),
			Item("OPTIONS", "GOTOoptions"),
			Item("CONTROLS", "GOTOcontrols"),
			Item("QUIT", "QUITGAME"));

		// Items that pass a third argument get a display beside them, chosen by that name. The two
		// quick-match items also pass left and right actions, so they get arrows.
		Menu("rules", "GOTOmain", "",
			Item("TARGET SCORE", "toggleWinCount", "wincount"),
			Item("BULLETS", "toggleBulletCount", "bulletcount"),
			Item("START LOADED", "toggleLoadedGunStart", "startLoaded"),
			Item("FULL RELOADS ONLY", "toggleRequireFullReload", "requireFullReload"),
			Item("COUNTDOWN TO DRAW", "toggleDrawCountdown", "drawCountdown"),
			Item("EARLY DRAW: SHOT FOOT", "toggleShootFoot", "shootFoot"),
			Item("EARLY DRAW: LOSE BULLETS", "toggleLoseBullets", "loseBullets"),
			Item("EARLY DRAW: BACKFIRE", "toggleBackfire", "backfire"),
			Item("AI LEVEL", "toggleAILevel", "aiLevel"),
			Item("LEVEL ORDER", "toggleLevelOrder", "levelOrder"),
			Item("MAPS: QUICK DUEL, TRUEL, QUEL", "toggleMap00", "mapEnabled00"),
			Item("MAP: TRI SUBDIVIDED", "toggleMap03", "mapEnabled03"),
			Item("MAP: HEXARENA", "toggleMap04", "mapEnabled04"),
			Item("MAP: QUAD EXTRUDED", "toggleMap05", "mapEnabled05"),
			Item("MAP: OCTAGON", "toggleMap06", "mapEnabled06"),
			Item("MAP: CHESS", "toggleMap07", "mapEnabled07"),
			Item("MAP: CHECK", "toggleMap08", "mapEnabled08"),
			Item("MAP 9", "toggleMap09", "mapEnabled09"),
			Item("MAP 10", "toggleMap10", "mapEnabled10"),
			Item("DEFAULT RULES", "setDefaultRules"),
			Item("QUICK MATCH (< PLAYERS >)", "STARTMATCH", null, "playerCountLess", "playerCountMore"),
			Item("QUICK MATCH MAP (< >)", "STARTMATCH", null, "changelevelLess", "changelevelMore"),
			Item("BACK", "GOTOmain"));

		Menu("options", "GOTOmain", "",
			Item("MUTE MUSIC", "toggleMuteMusic", "muteMusic"),
			Item("DIM MUSIC IN ACTION", "toggleDimMusic", "dimMusic"),
			Item("FILM GRAIN", "toggleGrain", "grainEffect"),
			Item("HIDE HELP", "toggleHideHelp", "hideHelp"),
			Item("AIM ARROW", "toggleDirectionArrow", "directionArrows"),
			Item("LANGUAGE (< >)", "toggleLanguage", "language", "toggleLanguageLeft", "toggleLanguage"),
			Item("DISPLAY", "GOTOdisplayoptions"),
			Item("BACK", "GOTOmain"));

		Menu("displayoptions", "GOTOoptions", "",
			Item("FULL SCREEN (< >)", "toggleFullscreen", "fullscreenres", "fullscreenLess", "fullscreenMore"),
			Item("WINDOWED (< >)", "toggleWindowed", "windowres", "windowLess", "windowMore"),
			Item("SCREEN SIZE (< >)", "", null, "screenSizeDown", "screenSizeUp"),
			Item("QUALITY (< >)", "", "quality", "qualityLess", "qualityMore"),
			Item("BACK", "GOTOoptions"));

		SMenu confirm = Menu("resolutionConfirm", "cancelResolution", "",
			Item("KEEP THIS RESOLUTION", "keepResolution"),
			Item("CANCEL", "cancelResolution"));
		Display("resolutionCountdown", confirm.transform, 0f, -3f);

		// Each action gets an A item and an "OR" B item, linked left and right. Menu places B 12
		// units to the right of A on the same row. The result is 8 paired rows plus 3 single rows,
		// 11 rows in all.
		var controls = new List<SMenuItem>();
		foreach (string action in new[] { "Move", "Reload", "ShootFast", "ShootSlow", "Up", "Down", "Left", "Right" })
		{
			SMenuItem a = Item(action.ToUpper(), "keySet" + action + "A", "Key" + action + "A");
			SMenuItem b = Item("OR", "keySet" + action + "B", "Key" + action + "B");
			a.rightItem = b;
			b.leftItem = a;
			controls.Add(a);
			controls.Add(b);
		}
		controls.Add(Item("RESTORE DEFAULT KEYS", "restetKinputKeys"));
		controls.Add(Item("GAMEPAD SETUP", "ginputremapperscene"));
		controls.Add(Item("BACK", "GOTOmain"));
		Menu("controls", "GOTOmain", "", controls.ToArray());

		// The play menu has no items; PlayMenu fills it with the player select.
		PlayMenu(Menu("play", "", ""));
	}

	/// <summary>
	/// The label is made with no parent; Menu reparents and places it later. An item with a left
	/// action gets a 10-wide collider and its own 0.8 colliders on the arrows at ±4.5; otherwise
	/// the collider is 6 wide. The highlight starts hidden.
	/// </summary>
	static SMenuItem Item(string text, string selectAction, string display = null, string leftAction = "", string rightAction = "")
	{
		TextMesh label = Label(text, null, 0f, 0f);
		SMenuItem item = label.gameObject.AddComponent<SMenuItem>();
		item.selectAction = selectAction;
		item.leftAction = leftAction;
		item.rightAction = rightAction;
		item.mouseCollider = Box(label.gameObject, leftAction != "" ? 10f : 6f, 0.8f);
		item.highlight = Sprite("=>", label.transform, -3.5f, 0f, false);
		if (leftAction != "")
		{
			item.mouseColliderLeft = Box(Sprite("<", label.transform, -4.5f, 0f).gameObject, 0.8f, 0.8f);
			item.mouseColliderRight = Box(Sprite(">", label.transform, 4.5f, 0f).gameObject, 0.8f, 0.8f);
		}
		if (display != null) Display(display, label.transform, 5f, 0f);
		return item;
	}

	// An Smenu_ruledisplay showing a setting beside its item.
	static void Display(string thing, Transform parent, float x, float y)
	{
		Smenu_ruledisplay d = Make("display " + thing, parent, x, y).AddComponent<Smenu_ruledisplay>();
		d.thingToCheck = thing;
		Transform t = d.transform;
		// Order matters. bulletcount and wincount get their own sprite sets. Three settings get a
		// TextMesh. Key bindings, names ending in "res" (fullscreenres, windowres), the countdown,
		// language and quality get a TextMeshPro. Anything else, such as muteMusic, gets an ON/OFF
		// pair.
		if (thing == "bulletcount")
		{
			d.one = Sprite("1 BULLET", t, 0f, 0f);
			d.six = Sprite("6 BULLETS", t, 0f, 0f);
			d.infinity = Sprite("INFINITE BULLETS", t, 0f, 0f);
		}
		else if (thing == "wincount")
		{
			d.tally5 = Sprite("5 WINS", t, 0f, 0f);
			d.tally10 = Sprite("10 WINS", t, 0f, 0f);
			d.tally15 = Sprite("15 WINS", t, 0f, 0f);
		}
		else if (thing == "directionArrows" || thing == "aiLevel" || thing == "levelOrder")
			d.settingText = Label("", t, 0f, 0f);
		else if (thing.StartsWith("Key") || thing.EndsWith("res") || thing == "resolutionCountdown" || thing == "language" || thing == "quality")
			d.settingTextA = ProLabel("", t, 0f, 0f);
		else
		{
			d.tick = Sprite("ON", t, 0f, 0f);
			d.cross = Sprite("OFF", t, 0f, 0f);
		}
	}

	// A menu with its items stacked from the top and linked up and down: an SMenu for the keyboard and mouse, one for any gamepad.
	static SMenu Menu(string name, string backAction, string startAction, params SMenuItem[] items)
	{
		// Items without a leftItem become rows at y 0, -1, -2, and so on. An item with a leftItem
		// copies its partner's position plus 12 on x, so the partner must come earlier in items.
		GameObject go = Make("Menu " + name, null, menuX, 0f, 0f);
		menuX += 100f;
		var rows = new List<SMenuItem>();
		foreach (SMenuItem item in items)
		{
			item.transform.parent = go.transform;
			if (item.leftItem != null)
				item.transform.localPosition = item.leftItem.transform.localPosition + Vector3.right * 12f;
			else
			{
				item.transform.localPosition = new Vector3(0f, rows.Count * -1f, 0f);
				rows.Add(item);
			}
		}
		// Shifts every item up by half the row count to centre the menu, and shifts paired items 6
		// to the left. For the 11 control rows, rows span y 5.5 to -4.5, A items sit at x -6 and B
		// items at x 6.
		foreach (SMenuItem item in items) item.transform.localPosition += new Vector3(item.rightItem != null || item.leftItem != null ? -6f : 0f, rows.Count * 0.5f, 0f);
		// Only rows are linked directly. A row's right item links up or down to the neighbouring
		// row's right item, or to that row itself when it has none. For example, the last "OR"
		// links down to RESTORE DEFAULT KEYS.
		for (int i = 0; i < rows.Count; i++)
		{
			if (i > 0) rows[i].upItem = rows[i - 1];
			if (i < rows.Count - 1) rows[i].downItem = rows[i + 1];
			if (rows[i].rightItem != null)
			{
				rows[i].rightItem.upItem = i > 0 ? rows[i - 1].rightItem ?? rows[i - 1] : null;
				rows[i].rightItem.downItem = i < rows.Count - 1 ? rows[i + 1].rightItem ?? rows[i + 1] : null;
			}
		}

		// The camera distance is rows × 1.2, clamped to 10–30. For example, 5 rows give 6, clamped
		// to 10; 11 rows give 13.2; the 23 rule rows give 27.6.
		Transform camTarget = Make("camTarget", go.transform, 0f, 0f, -Mathf.Clamp(rows.Count * 1.2f, 10f, 30f)).transform;
		AudioSource sfx = go.AddComponent<AudioSource>();
		SMenu menu = null;
		// Adds two SMenu components to the same object, one for the keyboard and one for any
		// gamepad. They share the camTarget and the AudioSource, but each gets its own clips. The
		// gamepad one is returned. A menu with no items gets an empty startMenuItems.
		foreach (GamepadSlot input in new[] { GamepadSlot.keyboard, GamepadSlot.any })
		{
			menu = go.AddComponent<SMenu>();
			menu.menuName = name;
			menu.mainCam = menuCam;
			menu.camTarget = camTarget;
			menu.inputSource = input;
			menu.backAction = backAction;
			menu.startAction = startAction;
			menu.sfx_Source = sfx;
			menu.sfx_highlight = Clip("highlight");
			menu.sfx_select = Clip("select");
			menu.sfx_back = Clip("back");
			menu.startMenuItems = items.Length > 0 ? new[] { items[0] } : new SMenuItem[0];
		}
		return menu;
	}

	// The player select: SMenu_playdisplay and four SMenu_PlayerSelect panels, each with its own camera on a quarter of the screen.
	static void PlayMenu(SMenu play)
	{
		// The display reuses the AudioSource that Menu added to the play menu's object.
		SMenu_playdisplay display = play.gameObject.AddComponent<SMenu_playdisplay>();
		display.startText = Label("", play.transform, 0f, 0f);
		display.startTextOuya = Label("", play.transform, 0f, -0.5f);
		display.startButtonOuya = Sprite("(start button)", play.transform, 0f, -0.5f, false);
		display.botHelpRenderers = new Renderer[] { Label("SHOOT FAST: ADD BOT   SHOOT SLOW: REMOVE BOT", play.transform, 0f, -3f).GetComponent<Renderer>() };
		display.sfx_Source = play.GetComponent<AudioSource>();
		display.sfx_addbot = Clip("add bot");
		display.sfx_removebot = Clip("remove bot");

		var panels = new SMenu_PlayerSelect[4];
		for (int i = 0; i < 4; i++)
		{
			// Each panel sits far from the menus, at x 1000 + 100·i. Its camera covers one screen
			// quarter, with the viewport origin at the bottom left: i = 0 top-left, 1 top-right, 2
			// bottom-left, 3 bottom-right.
			GameObject go = Make("Player " + (i + 1), null, 1000f + i * 100f, -1000f, 0f);
			Camera cam = go.AddComponent<Camera>();
			cam.rect = new Rect(i % 2 * 0.5f, i < 2 ? 0.5f : 0f, 0.5f, 0.5f);
			cam.depth = 1;
			SMenu_PlayerSelect p = go.AddComponent<SMenu_PlayerSelect>();
			// Panel i gets the GamepadSlot whose numeric value is i + 1.
			p.slot = (GamepadSlot) (i + 1);
			p.selectionHolder = Make("selection", go.transform).transform;
			Transform s = p.selectionHolder;
			p.animObj = Make("model", s, 0f, -0.5f, 10f);
			Animation anim = p.animObj.AddComponent<Animation>();
			anim.AddClip(new AnimationClip("reholster", 1f), "reholster");
			anim.AddClip(new AnimationClip("aim", 1f), "aim");
			p.charaRenderers = new Renderer[characterNames.Length];
			// Renderer c matches characterNames[c].
			for (int c = 0; c < characterNames.Length; c++) p.charaRenderers[c] = Sprite("(" + characterNames[c] + ")", p.animObj.transform, 0f, 0f);
			p.scarfRenderer = Sprite("(scarf)", p.animObj.transform, 0f, 0.5f);
			p.shadowRenderer = Sprite("", s, 0f, -1f);
			p.shadowRenderer.transform.localPosition += Vector3.forward * 10f;
			p.joinText = Label("PRESS MOVE OR A TO JOIN", s, 0f, -2f);
			p.readyText = Label("READY!", s, 0f, -3f);
			p.botText = Label("BOT", s, 0f, 1f);
			p.nameText = ProLabel("", s, 0f, 2.5f);
			p.joinButtonSprite = Sprite("(A)", s, 0f, -3f);
			p.cursors = new[] { Sprite("<", s, -2f, 0f), Sprite(">", s, 2f, 0f) };
			p.crossoutLines = new[] { Sprite("(TAKEN)", s, 0f, 0.5f) };
			// Puts every other child of the selection at z 10 as well. The model was made at z 10
			// and the shadow was already pushed, so both are skipped.
			foreach (Transform child in s)
				if (child.gameObject != p.animObj && child != p.shadowRenderer.transform) child.localPosition += Vector3.forward * 10f;
			p.sfx_Source = go.AddComponent<AudioSource>();
			p.sfx_highlight = Clip("highlight");
			p.sfx_select = Clip("select");
			p.sfx_back = Clip("back");
			panels[i] = p;
		}
		// Every panel and the display share one array holding all four panels.
		foreach (SMenu_PlayerSelect p in panels) p.allPlayerSelections = panels;
		display.allPlayerSelections = panels;
	}

	/// <summary>
	/// A test level with only a camera, SResolution and SResolutionExample.
	/// </summary>
	static void SResolutionExample()
	{
		Make("Main Camera", null, 0f, 0f, -10f).AddComponent<Camera>().gameObject.tag = "MainCamera";
		Make("SResolution", null).AddComponent<SResolution>();
		Make("SResolutionExample", null).AddComponent<SResolutionExample>();
	}
}
