/*
 * Runs one named menu page and does so only while GlobalJunk.currentMenu equals its menuName.
 * While active, each frame it eases the main camera toward camTarget, reads keyboard, gamepad and
 * mouse input, and moves the highlight between linked SMenuItems. It passes the action strings it
 * collects to MenuAction. MenuAction turns them into a menu switch (a "GOTO" prefix rewrites the
 * shared current-menu string), changes to saved global settings, resolution or key bindings, or
 * scene loads. The inputWait and mouseAction counters keep menu switches, directional presses and
 * mouse hover from acting on each other.
 */
using UnityEngine;
using System.Collections.Generic;

public class SMenu : MonoBehaviour {

	public string menuName = "";
	/// <summary>
	/// Recomputed at the start of every Update from the shared current-menu string, so it is never
	/// stale for more than a frame.
	/// </summary>
	private bool activeMenu;

	public Transform mainCam;
	public Transform camTarget;

	/// <summary>
	/// The highlighted item. When null, Update picks the first non-null entry of startMenuItems.
	/// </summary>
	SMenuItem currentMenuItem;
	public SMenuItem[] startMenuItems;
	/// <summary>
	/// Every SMenuItem found under this object (itself included), collected once in Start and
	/// scanned for mouse hover and click raycasts.
	/// </summary>
	private List<SMenuItem> allSubItems;

	public GamepadSlot inputSource;

	public string backAction = "";
	public string startAction = "";

	/// <summary>
	/// Frames of input to ignore. It is set to 2 whenever this menu is inactive or a GOTO action
	/// runs, so the first two active Update calls only move the camera.
	/// </summary>
	int inputWait = 2;
	float idleTime = 0;
	/// <summary>
	/// Mouse-versus-button arbitration. A mouse move of more than 0.5 sets it to 10, and it counts
	/// down to 0 and rests there. Any button press sets it to -10, where it stays until the mouse
	/// moves again. Hover only works above -5, so after a key press the mouse highlight is ignored
	/// until the mouse is actually moved.
	/// </summary>
	int mouseAction = 0;

	public AudioSource sfx_Source;
	public AudioClip sfx_highlight;
	public AudioClip sfx_select;
	public AudioClip sfx_back;

	
	// Use this for initialization
	void Start () {
		// Keeps the pointer usable, since items can be hovered and clicked.
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;
		if(currentMenuItem != null){
			currentMenuItem.highlighted = true;
		}
		// The list must exist before the recursive scan fills it.
		allSubItems=new List<SMenuItem>();
		AddMenuItemsInChildren(transform);
	}

	/// <summary>
	/// Depth-first walk: a parent is added before its children, and that order is the order in
	/// which hover raycasts later test items.
	/// </summary>
	void AddMenuItemsInChildren (Transform t){
		if(t.GetComponent<SMenuItem>()){
			allSubItems.Add(t.GetComponent<SMenuItem>());
		}
		foreach(Transform ts in t){
			AddMenuItemsInChildren(ts);	//recursive
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Returning here also freezes the camera, idle timer and counters while a key is being
		// rebound.
		if(Kinput.IsReassigning()){	//quits before doing anything else
			return;
		}
		bool mouseClickUsed=false;	//stops clicks going through buttons
		// This frame's raw mouse movement, used both to wake hover (above 0.5) and to reset the
		// idle timer (above 0).
		Vector3 mouseTest=new Vector3(Input.GetAxis("Mouse X"),Input.GetAxis("Mouse Y"),0);
		if(mouseTest.magnitude>0.5f){
			mouseAction=10;
		}
		if(mouseAction>0){
			mouseAction--;
		}
		
		// Escape quits only on the title page. The inputWait test means a page that has just
		// become active cannot quit on the same key press.
		if(!GlobalBuildStuff.exhibitionMode){	//exhibition mode doesn't allow you to quit the game
			if(Input.GetKeyDown("escape")){
				if(inputWait<=0){
					if(GlobalJunk.currentMenu=="pressstart" && menuName=="pressstart"){
						Application.Quit();
					}
				}
			}
		}
		
		// The found flag keeps the earliest non-null start item. If every entry is null the item
		// stays null and Update returns before navigation.
		if(currentMenuItem == null){
			bool found=false;
			for(int t=0;t<startMenuItems.Length;t++){
				if(!found && startMenuItems[t]!=null){
					currentMenuItem=startMenuItems[t];
					found=true;
				}
			}
			if(currentMenuItem != null){
				currentMenuItem.highlighted = true;
			}
		}

		activeMenu = false;
		if(GlobalJunk.currentMenu == menuName){
			activeMenu = true;
		}
		// An inactive page re-arms its two-frame input delay and idle timer, so it starts fresh
		// when a GOTO makes it active.
		if(!activeMenu){
			inputWait = 2;
			idleTime = 0;
			return;
		}
		idleTime += Time.deltaTime;
		if(Input.anyKeyDown || mouseTest.magnitude>0){
			idleTime = 0;
		}
		// Example: 30 seconds with no key press and no mouse movement on the title page sends the
		// game into attract mode.
		if(menuName == "pressstart" && idleTime > 30){	//title screen left untouched: the bots play in attract mode
			StartAttractMode();
		}

		// A blend factor of deltaTime*10 (about 0.17 at 60 fps) covers roughly a sixth of the
		// remaining gap each frame, giving an eased approach. Only the active page moves the
		// camera.
		mainCam.position = Vector3.Lerp( mainCam.position, camTarget.position, Time.deltaTime * 10);
		mainCam.rotation = Quaternion.Slerp(mainCam.rotation, camTarget.rotation, Time.deltaTime * 10);
		
		if(inputWait > 0){
			inputWait--;
			mouseAction = -10;	//no hover while overlay animation is going
			return;
		}
		// Because && binds tighter than ||, only the escape key is limited to the keyboard slot.
		// The "Reload" key and gamepad B trigger back for any inputSource.
		if(inputSource == GamepadSlot.keyboard && Input.GetKeyDown("escape") || Kinput.GetKeyDown("Reload") || Ginput.GetButtonDown(GamepadButton.B, inputSource)){
			if(backAction != ""){
				PlaySound(sfx_back);
				MenuAction(backAction);
				mouseAction = -10;
			}
		}
		// Space (keyboard slot only), START, or HOME on Ouya builds. In exhibition mode a start
		// that would go to the main menu jumps straight to the play page instead.
		if(inputSource == GamepadSlot.keyboard && Input.GetKeyDown("space") || Ginput.GetButtonDown(GamepadButton.START, inputSource) || GlobalBuildStuff.isOuya && Ginput.GetButtonDown(GamepadButton.HOME, inputSource)){
			if(startAction != ""){
				PlaySound(sfx_select);
				if(startAction=="GOTOmain" && GlobalBuildStuff.exhibitionMode){
					MenuAction("GOTOplay");
				}else{
					MenuAction(startAction);
				}
				mouseAction = -10;
			}
		}
		
		
		if(currentMenuItem == null){
			return;
		}

		// Each direction runs its item's action string first and then moves the highlight if a
		// neighbour is linked. Both can happen on one press, and several directions can be handled
		// in the same frame.
		if(inputSource == GamepadSlot.keyboard && Kinput.GetKeyDown("up") || Ginput.GetButtonDown(GamepadButton.DPAD_UP, inputSource) || Ginput.GetButtonDown(GamepadButton.LSTICK_UP, inputSource)){
			mouseAction = -10;
			if(currentMenuItem.upAction != ""){
				MenuAction(currentMenuItem.upAction);
			}
			if(currentMenuItem.upItem != null){
				PlaySound(sfx_highlight);
				currentMenuItem.highlighted = false;
				currentMenuItem = currentMenuItem.upItem;
				currentMenuItem.highlighted = true;
			}
		}
		if(inputSource == GamepadSlot.keyboard && Kinput.GetKeyDown("down") || Ginput.GetButtonDown(GamepadButton.DPAD_DOWN, inputSource) || Ginput.GetButtonDown(GamepadButton.LSTICK_DOWN, inputSource)){
			mouseAction = -10;
			if(currentMenuItem.downAction != ""){
				MenuAction(currentMenuItem.downAction);
			}
			if(currentMenuItem.downItem != null){
				PlaySound(sfx_highlight);
				currentMenuItem.highlighted = false;
				currentMenuItem = currentMenuItem.downItem;
				currentMenuItem.highlighted = true;
			}
		}
		if(inputSource == GamepadSlot.keyboard && Kinput.GetKeyDown("left") || Ginput.GetButtonDown(GamepadButton.DPAD_LEFT, inputSource) || Ginput.GetButtonDown(GamepadButton.LSTICK_LEFT, inputSource)){
			mouseAction = -10;
			if(currentMenuItem.leftAction != ""){
				MenuAction(currentMenuItem.leftAction);
			}
			if(currentMenuItem.leftItem != null){
				PlaySound(sfx_highlight);
				currentMenuItem.highlighted = false;
				currentMenuItem = currentMenuItem.leftItem;
				currentMenuItem.highlighted = true;
			}
		}
		if(inputSource == GamepadSlot.keyboard && Kinput.GetKeyDown("right") || Ginput.GetButtonDown(GamepadButton.DPAD_RIGHT, inputSource) || Ginput.GetButtonDown(GamepadButton.LSTICK_RIGHT, inputSource)){
			mouseAction = -10;
			if(currentMenuItem.rightAction != ""){
				MenuAction(currentMenuItem.rightAction);
			}
			if(currentMenuItem.rightItem != null){
				PlaySound(sfx_highlight);
				currentMenuItem.highlighted = false;
				currentMenuItem = currentMenuItem.rightItem;
				currentMenuItem.highlighted = true;
			}
		}

		// Mouse handling applies only to the keyboard slot. Hovering a non-highlighted item's
		// collider moves the highlight to it. A click on a left or right collider runs the left or
		// right action of the currently highlighted item, not necessarily of the item owning that
		// collider.
		if(mouseAction>-5 && inputSource == GamepadSlot.keyboard){	//wait for mouse action to resume after pressing a directional button
			Ray mouseRay;
			mouseRay=Camera.main.ScreenPointToRay(Input.mousePosition);
			for(int iter=0;iter<allSubItems.Count;iter++){
				if(allSubItems[iter].mouseCollider!=null){
					RaycastHit rayHit=new RaycastHit();
					// Collider.Raycast tests only this one collider, so other scene geometry
					// cannot block the hover test.
					if(allSubItems[iter].mouseCollider.Raycast(mouseRay,out rayHit,999f)){
						if(!allSubItems[iter].highlighted){
							PlaySound(sfx_highlight);
							currentMenuItem.highlighted = false;
							currentMenuItem = allSubItems[iter];
							currentMenuItem.highlighted = true;
						}
					}
				}
				if(allSubItems[iter].mouseColliderLeft!=null){
					RaycastHit rayHit=new RaycastHit();
					if(allSubItems[iter].mouseColliderLeft.Raycast(mouseRay,out rayHit,999f)){
						if(Input.GetKeyDown("mouse 0")){
							if(currentMenuItem.leftAction != ""){
								MenuAction(currentMenuItem.leftAction);
								// Marks the click as consumed so the select check below does not
								// also fire on it.
								mouseClickUsed=true;
							}
						}
					}
				}
				if(allSubItems[iter].mouseColliderRight!=null){
					RaycastHit rayHit=new RaycastHit();
					if(allSubItems[iter].mouseColliderRight.Raycast(mouseRay,out rayHit,999f)){
						if(Input.GetKeyDown("mouse 0")){
							if(currentMenuItem.rightAction != ""){
								MenuAction(currentMenuItem.rightAction);
								mouseClickUsed=true;
							}
						}
					}
				}
			}
		}
		
		// Select comes from the Move key, gamepad A, or a left click that was not consumed and
		// lands on the highlighted item (or anywhere, if it has no collider).
		if(inputSource == GamepadSlot.keyboard && Kinput.GetKeyDown("Move") || Ginput.GetButtonDown(GamepadButton.A, inputSource) || (inputSource == GamepadSlot.keyboard && !mouseClickUsed && Input.GetKeyDown("mouse 0") && MouseIsOverActive())){
			mouseAction = -10;
			if(currentMenuItem.selectAction != ""){
				// A select that performs the page's back action plays the back sound, so it sounds
				// the same as pressing back.
				if(currentMenuItem.selectAction == backAction){
					PlaySound(sfx_back);
				} else {
					PlaySound(sfx_select);
				}
				MenuAction(currentMenuItem.selectAction);
			}
		}


	}	//update

	private bool MouseIsOverActive(){
		// Returns true for an item without a collider, so a click anywhere can select it.
		if(!currentMenuItem.mouseCollider){	//selectable has no collider, therefore cursor should be able to always select it
			return true;
		}
		Ray mouseRay;
		mouseRay=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit rayHit=new RaycastHit();
		if(currentMenuItem.mouseCollider.Raycast(mouseRay,out rayHit,999f)){
			return true;
		}
		return false;
	}


	/// <summary>
	/// Sets up a bot-only match: Random.Range with int arguments excludes the upper bound, giving
	/// 2, 3 or 4 players. It takes characters 0 to count-1 and leaves the gamepad-slot array at its
	/// default values. Turning off useDefaultPlayerSetup makes the match use these arrays.
	/// </summary>
	void StartAttractMode(){
		GlobalJunk.attractMode = true;
		GlobalJunk.useDefaultPlayerSetup = false;
		GlobalJunk.playercount = Random.Range(2, 5);
		GlobalJunk.playerCharacters = new int[GlobalJunk.playercount];
		GlobalJunk.playerGamepadSlots = new GamepadSlot[GlobalJunk.playercount];	//all any: bots
		for(int iter=0;iter<GlobalJunk.playercount;iter++){
			GlobalJunk.playerCharacters[iter]=iter;
		}
		Application.LoadLevel("asdf");
	}

	void PlaySound(AudioClip c){
		sfx_Source.PlayOneShot(c);
	}

	/// <summary>
	/// Every check below is an independent if, not an else chain, and some branches call MenuAction
	/// recursively for their GOTO. Example: "GOTOplay" has length 8, passes the prefix test and
	/// sets currentMenu to "play". A bare "GOTO" fails the length test and does nothing. The same
	/// two-frame inputWait stops this page reacting while the switch takes effect.
	/// </summary>
	void MenuAction(string actionString){
		if(actionString.Length>4 && actionString.Substring(0,4) == "GOTO"){
			mainCam.GetComponent<MenuCamScript> ().motionBlurEnableTime = 0.5f;
			inputWait = 2;
			GlobalJunk.currentMenu = actionString.Substring(4);//the rest of the string is the menu name to go to
		}
		if(actionString == "QUITGAME"){
			Application.Quit();
		}
		if(actionString == "fullscreenLess"){
			SResolution.ToggleFull(true);
		}
		if(actionString == "fullscreenMore"){
			SResolution.ToggleFull(false);
		}
		if(actionString == "windowLess"){
			SResolution.ToggleWindow(true);
		}
		if(actionString == "windowMore"){
			SResolution.ToggleWindow(false);
		}

		if(actionString == "toggleFullscreen"){
			// The switch to the confirmation page is done before the resolution is changed.
			MenuAction("GOTOresolutionConfirm");
			SResolution.SetHighlightedFull();
		}
		if(actionString == "toggleWindowed"){
			MenuAction("GOTOresolutionConfirm");
			SResolution.SetHighlightedWindow();
		}
		if(actionString == "keepResolution"){
			MenuAction("GOTOdisplayoptions");
			SResolution.AcceptResolutionChange();
		}
		if(actionString == "cancelResolution"){
			MenuAction("GOTOdisplayoptions");
			SResolution.CancelResolutionChange();
		}
		
		// Each press changes the screen size by 0.01.
		if(actionString == "screenSizeDown"){
			ScreenScaler.ScreenSizeChange(-0.01f);
		}
		if(actionString == "screenSizeUp"){
			ScreenScaler.ScreenSizeChange(0.01f);
		}

		if(actionString == "toggleLanguageLeft"){
			Polyglot.ToggleLanguage(true);
		}
		if(actionString == "toggleLanguage"){
			Polyglot.ToggleLanguage(false);
		}

		if(actionString == "qualityLess"){
			QualitySettings.DecreaseLevel();
		}
		if(actionString == "qualityMore"){
			QualitySettings.IncreaseLevel();
		}
		
		if(actionString == "restetKinputKeys"){
			Kinput.RestoreDefaults();
		}
		if(actionString == "keySetMoveA"){
			Kinput.ReassignKey("Move",true);
		}
		if(actionString == "keySetMoveB"){
			Kinput.ReassignKey("Move",false);
		}
		if(actionString == "keySetReloadA"){
			Kinput.ReassignKey("Reload",true);
		}
		if(actionString == "keySetReloadB"){
			Kinput.ReassignKey("Reload",false);
		}
		if(actionString == "keySetShootFastA"){
			Kinput.ReassignKey("ShootFast",true);
		}
		if(actionString == "keySetShootFastB"){
			Kinput.ReassignKey("ShootFast",false);
		}
		if(actionString == "keySetShootSlowA"){
			Kinput.ReassignKey("ShootSlow",true);
		}
		if(actionString == "keySetShootSlowB"){
			Kinput.ReassignKey("ShootSlow",false);
		}
		if(actionString == "keySetUpA"){
			Kinput.ReassignKey("up",true);
		}
		if(actionString == "keySetUpB"){
			Kinput.ReassignKey("up",false);
		}
		if(actionString == "keySetDownA"){
			Kinput.ReassignKey("down",true);
		}
		if(actionString == "keySetDownB"){
			Kinput.ReassignKey("down",false);
		}
		if(actionString == "keySetLeftA"){
			Kinput.ReassignKey("left",true);
		}
		if(actionString == "keySetLeftB"){
			Kinput.ReassignKey("left",false);
		}
		if(actionString == "keySetRightA"){
			Kinput.ReassignKey("right",true);
		}
		if(actionString == "keySetRightB"){
			Kinput.ReassignKey("right",false);
		}
		if(actionString == "ginputremapperscene"){
			Application.LoadLevel("GamepadSetup");
		}
		if(actionString == "loadScreenScaler"){
			Application.LoadLevel("screenScale");
		}

		if(actionString == "toggleLoadedGunStart"){
			GlobalJunk.startWithUnloadedGuns = !GlobalJunk.startWithUnloadedGuns;
			GlobalJunk.SaveSettings();
		}
		if(actionString == "toggleRequireFullReload"){
			GlobalJunk.requireFullReload = !GlobalJunk.requireFullReload;
			GlobalJunk.SaveSettings();
		}
		if(actionString == "toggleShootFoot"){
			GlobalJunk.earlyDrawShootFoot = !GlobalJunk.earlyDrawShootFoot;
			GlobalJunk.SaveSettings();
		}
		if(actionString == "toggleLoseBullets"){
			GlobalJunk.earlyDrawLoseAllBullets = !GlobalJunk.earlyDrawLoseAllBullets;
			GlobalJunk.SaveSettings();
		}
		if(actionString == "toggleBackfire"){
			GlobalJunk.earlyDrawBackfire = !GlobalJunk.earlyDrawBackfire;
			GlobalJunk.SaveSettings();
		}

		// Cycles unlimited (-1) → 6 → 1 → unlimited. Any other stored value falls back to
		// unlimited.
		if(actionString == "toggleBulletCount"){
			if(GlobalJunk.maxBullets==-1){	//unlimited
				GlobalJunk.maxBullets=6;
			} else if(GlobalJunk.maxBullets==6){
				GlobalJunk.maxBullets=1;
			} else {	//the other one
				GlobalJunk.maxBullets=-1;
			}
			GlobalJunk.SaveSettings();
		}
		// Cycles 5 → 10 → 15 → 5. Any other stored value resets to 5.
		if(actionString == "toggleWinCount"){
			if(GlobalJunk.targetScore==5){
				GlobalJunk.targetScore=10;
			} else if(GlobalJunk.targetScore==10){
				GlobalJunk.targetScore=15;
			} else {
				GlobalJunk.targetScore=5;
			}
			GlobalJunk.SaveSettings();
		}
		if(actionString == "setDefaultRules"){
			GlobalJunk.maxBullets = 6;
			GlobalJunk.targetScore = 5;
			GlobalJunk.startWithUnloadedGuns = false;
			GlobalJunk.earlyDrawShootFoot = true;
			GlobalJunk.earlyDrawLoseAllBullets = false;
			GlobalJunk.earlyDrawBackfire = false;
			GlobalJunk.requireFullReload = false;
			GlobalJunk.mapType = -1;
			for(int iter=0;iter<GlobalJunk.mapsEnabled.Length;iter++){
				GlobalJunk.mapsEnabled[iter]=true;
			}
			GlobalJunk.randomMapOrder = true;
			GlobalJunk.countdownToDraw = false;
			GlobalJunk.SaveSettings();
		}

		if(actionString == "toggleMuteMusic"){
			GlobalJunk.muteMusic = !GlobalJunk.muteMusic;
			GlobalJunk.SaveSettings();
		}
		
		if(actionString == "toggleHideHelp"){
			GlobalJunk.hideHelpText = !GlobalJunk.hideHelpText;
			GlobalJunk.SaveSettings();
		}

		// Cycles 0 → 1 → 2 → 0. A value outside that range is left unchanged, though it is still
		// saved.
		if(actionString == "toggleDirectionArrow"){
			if(GlobalJunk.pointerArrowSetting==0){
				GlobalJunk.pointerArrowSetting=1;
			}else if(GlobalJunk.pointerArrowSetting==1){
				GlobalJunk.pointerArrowSetting=2;
			}else if(GlobalJunk.pointerArrowSetting==2){
				GlobalJunk.pointerArrowSetting=0;
			}
			GlobalJunk.SaveSettings();
		}

		if(actionString == "toggleGrain"){
			GlobalJunk.grainEffect=!GlobalJunk.grainEffect;
			GlobalJunk.SaveSettings();
		}

		if(actionString == "toggleDimMusic"){
			GlobalJunk.dimMusic=!GlobalJunk.dimMusic;
			GlobalJunk.SaveSettings();
		}

		
		// Clears every win counter and raises the player count to at least 2 before loading the
		// match scene.
		if(actionString == "STARTMATCH"){
			for(int iter=0;iter<GlobalJunk.winCount.Length;iter++){
				GlobalJunk.winCount[iter]=0;
			}
			GlobalJunk.useDefaultPlayerSetup = true;
			if(GlobalJunk.playercount<2){
				GlobalJunk.playercount=2;
			}
			Application.LoadLevel("asdf");
		}
		// The player count is kept within 2..4 but is not saved here.
		if(actionString=="playerCountLess"){
			GlobalJunk.playercount--;
			if(GlobalJunk.playercount<2){
				GlobalJunk.playercount=2;
			}
		}
		if(actionString=="playerCountMore"){
			GlobalJunk.playercount++;
			if(GlobalJunk.playercount>4){	//4 is the max at once
				GlobalJunk.playercount=4;
			}
		}

		// mapType runs from -1 to 9 and wraps, skipping 0, 1 and 2 in both directions. For
		// example, going Less from 3 gives 2, which is replaced by -1. Going Less from -1 gives
		// -2, which wraps to 9. Going More from -1 gives 0, which is replaced by 3.
		if(actionString=="changelevelLess"){
			GlobalJunk.mapType--;
			if(GlobalJunk.mapType< -1){
				GlobalJunk.mapType=9;
			}
			if(GlobalJunk.mapType==2){	//plus that the level with no title screen
				GlobalJunk.mapType=-1;
			}
		} else if(actionString=="changelevelMore"){
			GlobalJunk.mapType++;
			if(GlobalJunk.mapType > 9){
				GlobalJunk.mapType=-1;
			}
			if(GlobalJunk.mapType == 0){	//level with no title screen
				GlobalJunk.mapType=3;
			}
		}

		// Entries 0 to 2 share one toggle, matching the way map selection skips indices 0 to 2.
		if(actionString == "toggleMap00"){
			GlobalJunk.mapsEnabled[0] = !GlobalJunk.mapsEnabled[0];
			GlobalJunk.mapsEnabled[1] = GlobalJunk.mapsEnabled[0];//first three toggle together
			GlobalJunk.mapsEnabled[2] = GlobalJunk.mapsEnabled[0];//first three toggle together
			GlobalJunk.SaveSettings();
		}
		if(actionString == "toggleMap03"){
			GlobalJunk.mapsEnabled[3] = !GlobalJunk.mapsEnabled[3];
			GlobalJunk.SaveSettings();
		}
		if(actionString == "toggleMap04"){
			GlobalJunk.mapsEnabled[4] = !GlobalJunk.mapsEnabled[4];
			GlobalJunk.SaveSettings();
		}
		if(actionString == "toggleMap05"){
			GlobalJunk.mapsEnabled[5] = !GlobalJunk.mapsEnabled[5];
			GlobalJunk.SaveSettings();
		}
		if(actionString == "toggleMap06"){
			GlobalJunk.mapsEnabled[6] = !GlobalJunk.mapsEnabled[6];
			GlobalJunk.SaveSettings();
		}
		if(actionString == "toggleMap07"){
			GlobalJunk.mapsEnabled[7] = !GlobalJunk.mapsEnabled[7];
			GlobalJunk.SaveSettings();
		}
		if(actionString == "toggleMap08"){
			GlobalJunk.mapsEnabled[8] = !GlobalJunk.mapsEnabled[8];
			GlobalJunk.SaveSettings();
		}
		if(actionString == "toggleMap09"){
			GlobalJunk.mapsEnabled[9] = !GlobalJunk.mapsEnabled[9];
			GlobalJunk.SaveSettings();
		}
		if(actionString == "toggleMap10"){
			GlobalJunk.mapsEnabled[10] = !GlobalJunk.mapsEnabled[10];
			GlobalJunk.SaveSettings();
		}
		
		// Steps through 0..4 and wraps from 4 back to 0.
		if(actionString == "toggleAILevel"){
			GlobalJunk.aiLevel++;
			if(GlobalJunk.aiLevel>4){
				GlobalJunk.aiLevel=0;
			}
			GlobalJunk.SaveSettings();
		}
		
		if(actionString == "toggleLevelOrder"){
			GlobalJunk.randomMapOrder=!GlobalJunk.randomMapOrder;
			GlobalJunk.SaveSettings();
		}

		if(actionString == "toggleDrawCountdown"){
			GlobalJunk.countdownToDraw=!GlobalJunk.countdownToDraw;
			GlobalJunk.SaveSettings();
		}

	}	//MenuAction
	
}
