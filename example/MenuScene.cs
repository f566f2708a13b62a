// MenuScene: the title screen and the menus, each SMenu at its own place with its camera target.
using UnityEngine;

public static partial class Levels
{
	static Transform menuCam;
	static float menuX;

	static void MenuScene()
	{
		GameObject camObj = Make("Main Camera", null, 0f, 0f, -10f);
		camObj.tag = "MainCamera";
		camObj.AddComponent<Camera>();
		camObj.AddComponent<MenuCamScript>().noise = camObj.AddComponent<NoiseEffect>();
		menuCam = camObj.transform;
		menuX = 0f;
		Music();

		SMenu pressstart = Menu("pressstart", "", "GOTOmain");
		Label("S H O O T - O U T", pressstart.transform, 0f, 2.5f);
		Label("PRESS START", pressstart.transform, 0f, -2f);

		Menu("main", "GOTOpressstart", "",
			Item("PLAY", "GOTOplay"),
			Item("RULES", "GOTOrules"),
			Item("OPTIONS", "GOTOoptions"),
			Item("CONTROLS", "GOTOcontrols"),
			Item("QUIT", "QUITGAME"));
	}

	static SMenuItem Item(string text, string selectAction)
	{
		TextMesh label = Label(text, null, 0f, 0f);
		SMenuItem item = label.gameObject.AddComponent<SMenuItem>();
		item.selectAction = selectAction;
		item.mouseCollider = Box(label.gameObject, 6f, 0.8f);
		item.highlight = Sprite(">", label.transform, -3.5f, 0f, false);
		return item;
	}

	// An SMenu with its items stacked from the top and linked up and down.
	static SMenu Menu(string name, string backAction, string startAction, params SMenuItem[] items)
	{
		GameObject go = Make("Menu " + name, null, menuX, 0f, 0f);
		menuX += 50f;
		SMenu menu = go.AddComponent<SMenu>();
		menu.menuName = name;
		menu.mainCam = menuCam;
		menu.camTarget = Make("camTarget", go.transform, 0f, 0f, -10f).transform;
		menu.inputSource = GamepadSlot.keyboard;
		menu.backAction = backAction;
		menu.startAction = startAction;
		menu.sfx_Source = go.AddComponent<AudioSource>();
		menu.sfx_highlight = Clip("highlight");
		menu.sfx_select = Clip("select");
		menu.sfx_back = Clip("back");
		menu.startMenuItems = items.Length > 0 ? new[] { items[0] } : new SMenuItem[0];
		for (int i = 0; i < items.Length; i++)
		{
			items[i].transform.parent = go.transform;
			items[i].transform.localPosition = new Vector3(0f, 3f - i * 1.2f, 0f);
			if (i > 0) items[i].upItem = items[i - 1];
			if (i < items.Length - 1) items[i].downItem = items[i + 1];
		}
		return menu;
	}
}
