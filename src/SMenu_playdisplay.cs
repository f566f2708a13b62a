/*
 * Runs the player-join screen. Each frame it updates every SMenu_PlayerSelect, and while the
 * "play" menu is active it lets RB/LB or the ShootFast/ShootSlow keys add or remove up to four
 * bots. It then marks unjoined slots as bots, counts ready and joined players, and sets the start
 * prompt. When a ready player presses start, or at least two bots are set and nobody is ready, it
 * packs ready players and bots into GlobalJunk.playerCharacters and playerGamepadSlots and loads
 * the match scene. It stays idle while attract mode is on, which Start switches off.
 */
using UnityEngine;

public class SMenu_playdisplay : MonoBehaviour {

	public SpriteRenderer[] gunsEmpty;
	public SpriteRenderer[] gunsFilled;

	public TextMesh playercount;
	public TextMesh startText;
	public TextMesh startTextOuya;
	public Renderer startButtonOuya;

	public SMenu_PlayerSelect[] allPlayerSelections;
	private int botCount;
	public Renderer[] botHelpRenderers;
	
	public AudioSource sfx_Source;
	public AudioClip sfx_addbot;
	public AudioClip sfx_removebot;
	
	void Start () {
		GlobalJunk.attractMode=false;	//attract mode ends when player gets to this screen
	}

	void PlaySound(AudioClip c){
		sfx_Source.PlayOneShot(c);
	}
	
	// Update is called once per frame
	void Update () {
		if(GlobalJunk.attractMode){
			return;
		}
		
		// Selections are updated from here, so their joined and ready flags are current before
		// they are counted below.
		for(int iter=0;iter<allPlayerSelections.Length;iter++){
			allPlayerSelections[iter].DoUpdateNow();
		}
		
		
		// The requested bot count is dropped whenever the play page is not showing.
		if(GlobalJunk.currentMenu!="play"){
			botCount=0;
		}
		
		if(GlobalJunk.currentMenu=="play"){
			if(Ginput.GetButtonDown(GamepadButton.RB) || Kinput.GetKeyDown("ShootFast")){
				if(botCount<4){
					botCount++;
					PlaySound(sfx_addbot);
				}
			}
			if(Ginput.GetButtonDown(GamepadButton.LB) || Kinput.GetKeyDown("ShootSlow")){
				if(botCount>0){
					botCount--;
					PlaySound(sfx_removebot);
				}
			}
		}
		
		if(GlobalBuildStuff.exhibitionMode){
			botCount=0;
		}
		
		// Bot flags are rebuilt every frame and fill the first unjoined selections in array order.
		// Example: botCount 2 with selection 0 joined marks selections 1 and 2 as bots. If fewer
		// slots are free, fewer bots are flagged than requested.
		int botCountDuplicate = botCount;
		for(int iter=0;iter<allPlayerSelections.Length;iter++){
			allPlayerSelections[iter].bot = false;
			if(!allPlayerSelections[iter].joined && botCountDuplicate>0){
				allPlayerSelections[iter].bot = true;
				botCountDuplicate--;
			}
		}
	
		GlobalJunk.music.volume = Mathf.Lerp(GlobalJunk.music.volume, 0.6f, Time.deltaTime*2f);	//lowers volume after fade in
		
		if(!GlobalBuildStuff.isOuya && Input.GetKeyDown("f2")){
			GlobalJunk.currentMenu="pressstart";
			Application.LoadLevel("ExhibitionSetup");
		}
		
		bool allArejoinedAreready=true;
		// On the play page the player count is rebuilt from the number of ready selections.
		if(GlobalJunk.currentMenu=="play"){
			GlobalJunk.playercount =0;
		}
		int joinedcount=0;
		for(int iter=0;iter<allPlayerSelections.Length;iter++){
			if(allPlayerSelections[iter].ready){
				GlobalJunk.playercount++;
			}
			if(allPlayerSelections[iter].joined){
				joinedcount++;
			}
			if(allPlayerSelections[iter].joined && !allPlayerSelections[iter].ready){
				allArejoinedAreready=false;
			}
		}

		// A start needs at least two participants counting bots, and every joined player must also
		// be ready. The "need more" hint appears only when exactly one player has joined and is
		// ready.
		if(GlobalJunk.playercount+botCount<2 || !allArejoinedAreready){

			if(joinedcount>0){
				if(joinedcount==1 && allArejoinedAreready){
					startText.text = Polyglot.GetString("M_NEEDMORE");
				}else{
					startText.text = "";
				}
			}else{
				startText.text = "";
			}
			startButtonOuya.enabled=false;
			startTextOuya.text="";
			
		} else {	//players joined, can start
			bool startNow=false;
	
			startText.text="DUEL!";
			if(GlobalJunk.playercount==3){
				startText.text="TRUEL!";
			}
			if(GlobalJunk.playercount == 4){
				startText.text="QUEL!";
			}
			startText.text=Polyglot.GetString("M_STARTGAME");
			
			if(GlobalBuildStuff.isOuya){
				startTextOuya.text="PRESS      !";
				startButtonOuya.enabled=true;
				startText.text="";
			}else{
				startTextOuya.text="";
				startButtonOuya.enabled=false;
			}
			// Only input from a slot belonging to a ready selection can start the match.
			for(int iter=0;iter<allPlayerSelections.Length;iter++){	//keyboard or gamepad can hit enter, but only people who pressed stay start or whatever the button is is in the game
				if(allPlayerSelections[iter].ready && allPlayerSelections[iter].slot==GamepadSlot.keyboard && Kinput.GetKeyDown("Start")){
					startNow=true;
				}
				if(allPlayerSelections[iter].ready){
					if(Ginput.GetButtonDown(GamepadButton.START,allPlayerSelections[iter].slot) || (GlobalBuildStuff.isOuya && Ginput.GetButtonDown(GamepadButton.HOME,allPlayerSelections[iter].slot))){
						startNow=true;
					}
				}
			}
			// With no ready humans, any keyboard or gamepad start works once two or more bots are
			// requested.
			if(GlobalJunk.playercount == 0 && botCount >=2){	//2 or more robots, you can start if a 0 are joined
				if(Ginput.GetButtonDown(GamepadButton.START) || Kinput.GetKeyDown("Start") || (GlobalBuildStuff.isOuya && Ginput.GetButtonDown(GamepadButton.HOME))){
					startNow=true;
				}
			}
			
			if(startNow){
				for(int iter=0;iter<GlobalJunk.winCount.Length;iter++){
					GlobalJunk.winCount[iter]=0;
				}
				// The bots are recounted from the flags, because requested bots beyond the free
				// slots were never flagged. Example: 4 requested with 2 joined gives only 2 bots.
				botCount=0;
				for(int iter=0;iter<allPlayerSelections.Length;iter++){
					if(allPlayerSelections[iter].bot){
						botCount++;
					}
				}
				GlobalJunk.playercount += botCount;
				
				GlobalJunk.playerCharacters = new int[GlobalJunk.playercount];
				GlobalJunk.playerGamepadSlots = new GamepadSlot[GlobalJunk.playercount];
				for(int iter=0;iter<GlobalJunk.playercount;iter++){
					// Filling with -1 keeps empty entries from matching a real character in
					// GetUnusedChara's used-character check.
					GlobalJunk.playerCharacters[iter]=-1;
				}
				// selectionIter packs ready players and bots into consecutive indices in selection
				// order and skips empty selections.
				int selectionIter =0;
				for(int iter=0;iter<allPlayerSelections.Length;iter++){
					if(selectionIter<GlobalJunk.playercount){	//will not try to add more people than allowed
						GlobalJunk.playerCharacters[selectionIter]=-1;	//default state
						if(allPlayerSelections[iter].ready){
							GlobalJunk.playerCharacters[selectionIter]=allPlayerSelections[iter].chara;
							GlobalJunk.playerGamepadSlots[selectionIter]=allPlayerSelections[iter].slot;
							selectionIter++;
						}else if(allPlayerSelections[iter].bot){
							GlobalJunk.playerCharacters[selectionIter]=GetUnusedChara();
							GlobalJunk.playerGamepadSlots[selectionIter]=GamepadSlot.any;
							selectionIter++;
						}
					}
				}
								
				GlobalJunk.useDefaultPlayerSetup = false;	//if somebody started this from somewhere else
				GlobalJunk.firstRound = true;
				GlobalJunk.attractMode=false;
				Application.LoadLevel("asdf");
			}	
		}	//player selecting options
		
		// Shows the bot hint when every joined player is ready or bots exist, and hides it when
		// all four slots are joined or in exhibition mode.
		for(int iter=0;iter<botHelpRenderers.Length;iter++){
			botHelpRenderers[iter].enabled=false;
			if((allArejoinedAreready && joinedcount>0) || botCount >0){
				botHelpRenderers[iter].enabled=true;
			}
			if(joinedcount==4){
				botHelpRenderers[iter].enabled=false;
			}
			if(GlobalBuildStuff.exhibitionMode){
				botHelpRenderers[iter].enabled=false;
			}
		}
		
	}	//Update

	int GetUnusedChara(){	//gets an unused character for a bot, starting at either end and stepping toward the other
		int i =0;
		int step =1;
		// Random.Range(0,10) yields 0 to 9, so values 6 to 9 (a 4-in-10 chance) start the search
		// at 5 and step downward. A character counts as used if a joined selection has it or it
		// has already been assigned to the match.
		if(Random.Range(0,10)>5){
			i=5;
			step = -1;
		}
		while(i >= 0 && i <= 5){
			bool usedChara = false;
			for(int j=0;j<allPlayerSelections.Length;j++){
				if(allPlayerSelections[j].joined && allPlayerSelections[j].chara == i){
					usedChara=true;
				}
			}
			for(int j=0; j<GlobalJunk.playerCharacters.Length; j++){
				if(GlobalJunk.playerCharacters[j] == i){
					usedChara = true;
				}
			}
			if(!usedChara){
				return i;
			}
			i+=step;
		}
		return 5;	//all characters already used
	}
	
}	//SMenu_playdisplay
