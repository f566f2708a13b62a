/*
 * Drives one player's panel on a character select screen. The class has no Update, so another
 * script must call DoUpdateNow each frame. Each panel moves from unjoined, to joined (choosing a
 * character), to ready. It reads and writes the joined, ready, chara, slot and quitwait fields of
 * every panel in allPlayerSelections, which keeps devices and ready characters unique and lets the
 * panels leave the menu together. Input is read only while GlobalJunk.currentMenu is "play", and
 * the name, cursors, crossout lines and portrait spin are refreshed at the end of each active
 * call.
 */
using UnityEngine;
using TMPro;

public class SMenu_PlayerSelect : MonoBehaviour
{
	public GamepadSlot slot;

	/// <summary>
	/// In the shown code this only toggles the renderer of botText.
	/// </summary>
	public bool bot;

	public bool joined;

	public bool ready;

	public int chara;

	public Renderer joinButtonSprite;

	public GameObject animObj;

	/// <summary>
	/// Portrait yaw offset in degrees; it eases toward targetPortraitRot, which is 90 when the
	/// panel is empty and 0 when it faces front.
	/// </summary>
	private float portraitRot = 90;

	private float targetPortraitRot = 90;

	public Renderer shadowRenderer;

	public Renderer[] charaRenderers;

	public Renderer scarfRenderer;

	public TextMesh joinText;

	public TextMesh readyText;

	public TextMesh botText;

	public TextMeshPro nameText;

	/// <summary>
	/// Seconds left to keep this object's Camera on. It is reset to 1 on every active call, so the
	/// camera stays on about a second after the menu changes.
	/// </summary>
	private float showtime = 0;

	/// <summary>
	/// Number of DoUpdateNow calls to skip after the menu is entered or left, so a press from the
	/// frame the menu changed is not read here.
	/// </summary>
	private int inputWait = 2;

	public SpriteRenderer[] cursors;

	public SpriteRenderer[] crossoutLines;

	/// <summary>
	/// Rest positions of the two arrow cursors; a change of character nudges a cursor sideways and
	/// it lerps back to these.
	/// </summary>
	private Vector3[] cursorStartPositions;

	private Vector3 animObjRot;

	/// <summary>
	/// Must contain this panel itself, because the name prefix looks up this panel's index in it.
	/// </summary>
	public SMenu_PlayerSelect[] allPlayerSelections;

	public Transform selectionHolder;

	public AudioSource sfx_Source;

	public AudioClip sfx_highlight;

	public AudioClip sfx_select;

	public AudioClip sfx_back;

	/// <summary>
	/// Calls to wait before a B press on an unjoined panel can leave the menu; it is set to 3 on
	/// all panels whenever any panel unjoins.
	/// </summary>
	[HideInInspector]
	public int quitwait = 0;

	private void PlaySound(AudioClip c) {sfx_Source.PlayOneShot(c);}

	// Use this for initialization
	void Start ()
	{
		scarfRenderer.enabled = false;
		Cursor.visible = true;

		// The base rotation is kept so that each call can add the portrait spin on top of it.
		animObjRot = animObj.transform.localEulerAngles;

		SetChara (chara);

		// The panel starts 20 units above its resting spot, or below it for slots whose enum value
		// exceeds 2, and slides to zero once the menu is active.
		selectionHolder.localPosition = Vector3.up * 20;
		if ((int)slot > 2)
		{
			selectionHolder.localPosition = -Vector3.up * 20;
		}

		// The array is sized by cursors.Length but only entries 0 and 1 are filled, and
		// DoUpdateNow indexes cursors 0 and 1, so at least two cursors are required.
		cursorStartPositions = new Vector3[cursors.Length];

		cursorStartPositions[0] = cursors[0].transform.localPosition;
		cursorStartPositions[1] = cursors[1].transform.localPosition;

	}

	/// <summary>
	/// Enables only the renderer at cindex, plus the shadow. An index outside the array, such as
	/// the -1 used for unjoined panels, hides every character and the shadow. Index 6 also enables
	/// the scarf, while each non-matching index turns the scarf off as the loop passes it.
	/// </summary>
	void SetChara(int cindex)
	{
		shadowRenderer.enabled = false;

		for (int i=0;i<charaRenderers.Length;i++)
		{
			if (cindex == i)
			{
				charaRenderers[i].enabled = true;
				shadowRenderer.enabled = true;

				if (i == 6)
				{
					scarfRenderer.enabled = true;
				}
			}
			else
			{
				charaRenderers[i].enabled = false;
				scarfRenderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// The keyboard's Move key counts as a join only for the any, player1 and keyboard slots; every
	/// slot also checks gamepad A.
	/// </summary>
	bool JoinPressed (GamepadSlot joinSlot)
	{
		if (joinSlot == GamepadSlot.any || joinSlot == GamepadSlot.player1 || joinSlot == GamepadSlot.keyboard)
		{
			if (Kinput.GetKeyDown("Move"))
			{
				return true;
			}
		}

		return Ginput.GetButtonDown(GamepadButton.A, joinSlot);
	}
	
	public void DoUpdateNow ()
	{
		if (bot)
		{
			botText.GetComponent<Renderer>().enabled = true;
		}
		else
		{
			botText.GetComponent<Renderer>().enabled = false;
		}

		GetComponent<Camera>().enabled = false;

		// Count down first, then enable the camera only if time remains, so it switches off on the
		// call where showtime reaches zero.
		if (showtime > 0)
		{
			showtime -= Time.deltaTime;
		}

		if (showtime > 0)
		{
			GetComponent<Camera>().enabled = true;
		}

		// Outside the play menu the panel parks offscreen and returns early, which also skips the
		// visual refresh at the end.
		if (GlobalJunk.currentMenu != "play")
		{
			inputWait = 2;

			selectionHolder.localPosition = Vector3.up * 20;
			if ((int)slot > 2)
			{
				selectionHolder.localPosition = -Vector3.up * 20;
			}

			return;
		}
		else
		{
			if (inputWait > 0)
			{
				inputWait--;
				return;
			}
		}

		showtime = 1;

		selectionHolder.localPosition = Vector3.Lerp(selectionHolder.localPosition,Vector3.zero,Time.deltaTime*10);

		// Escape unjoins and unreadies every panel, not only this one. It goes to the press-start
		// menu in exhibition mode and to the main menu otherwise.
		if (Input.GetKeyDown("escape"))
		{
			for (int i=0;i<allPlayerSelections.Length;i++)
			{
				allPlayerSelections[i].joined = false;
				allPlayerSelections[i].ready = false;
			}
			
			inputWait = 2;

			PlaySound(sfx_back);

			if (GlobalBuildStuff.exhibitionMode)
			{
				GlobalJunk.currentMenu = "pressstart";
			}
			else
			{
				GlobalJunk.currentMenu = "main";
			}

			return;
		}

		// Holding 4 and pressing P joins and readies every panel at once, giving panel i character
		// i and the slot cast from i+1. Only this panel's portrait target and renderers are reset
		// here.
		if (Input.GetKey("4") && Input.GetKeyDown("p"))
		{
			for (int i=0;i<allPlayerSelections.Length;i++)
			{
				allPlayerSelections[i].joined = true;
				allPlayerSelections[i].chara = i;
				allPlayerSelections[i].ready = true;
				allPlayerSelections[i].slot = (GamepadSlot)(i+1);
				targetPortraitRot = 0;
				portraitRot = 90;

				SetChara(chara);
			}
		}

		bool limitThisToOnePerChara = false;

		if (joined == false)
		{
			// While unjoined, the slot is any so that JoinPressed sees every device. The probes
			// below then find which device pressed; the last match wins, and keyboard is checked
			// last.
			slot = GamepadSlot.any;

			if (JoinPressed (slot))
			{
				bool prohibitJoin = false;

				GamepadSlot whojoined = GamepadSlot.any;
				
				if (JoinPressed (GamepadSlot.player1))
				
				whojoined = GamepadSlot.player1;
				if (JoinPressed (GamepadSlot.player2))
				whojoined = GamepadSlot.player2;
				if (JoinPressed (GamepadSlot.player3))
				whojoined = GamepadSlot.player3;
				if (JoinPressed (GamepadSlot.player4))
				whojoined = GamepadSlot.player4;
				if (JoinPressed (GamepadSlot.player5))
				whojoined = GamepadSlot.player5;
				if (JoinPressed (GamepadSlot.player6))
				whojoined = GamepadSlot.player6;
				if (JoinPressed (GamepadSlot.player7))
				whojoined = GamepadSlot.player7;
				if (JoinPressed (GamepadSlot.player8))
				whojoined = GamepadSlot.player8;
				if (JoinPressed (GamepadSlot.player9))
				whojoined = GamepadSlot.player9;
				if (JoinPressed (GamepadSlot.player10))
				whojoined = GamepadSlot.player10;
				if (JoinPressed (GamepadSlot.player11))
				whojoined = GamepadSlot.player11;
				if (JoinPressed (GamepadSlot.keyboard))
				whojoined = GamepadSlot.keyboard;

				// A device already held by a joined panel cannot join again. When several unjoined
				// panels update in the same frame, the first one to run takes the device and the
				// others see it as held.
				for (int i=0;i<allPlayerSelections.Length;i++)
				{
					if (allPlayerSelections[i].joined && allPlayerSelections[i].slot == whojoined)
					{
						prohibitJoin = true;
					}
				}

				if (!prohibitJoin)
				{
					PlaySound(sfx_select);
					joined = true;
					targetPortraitRot = 0;

					slot = whojoined;
					// Restores the character this device chose last time.
					chara = GlobalJunk.GetLastCharaSelected(slot);
				}
			}

			if (quitwait>0)
			{
				quitwait--;
			}

			bool pressingBack = false;

			// The slot is any here unless the panel just joined, so B on any gamepad counts. The
			// keyboard's Reload counts only while no panel is joined.
			if (slot != GamepadSlot.keyboard)
			{
				if (Ginput.GetButtonDown(GamepadButton.B, slot))
				{
					pressingBack = true;
				}
			}

			int playerCount = 0;

			for (int i=0;i<allPlayerSelections.Length;i++)
			{
				if (allPlayerSelections[i].joined)
				{
					playerCount++;
				}
			}

			if (Kinput.GetKeyDown("Reload") && playerCount == 0)
			{
				pressingBack = true;
			}

			// Quitting is skipped if any joined panel's own B press happens this frame, since that
			// press is that panel backing out. quitwait also blocks quitting for a few calls after
			// a panel unjoins.
			if (pressingBack && quitwait<=0)
			{
				bool playerhascontrol = true;

				for (int i=0;i<allPlayerSelections.Length;i++)
				{
					if (allPlayerSelections[i].joined)
					{
						if (Ginput.GetButtonDown(GamepadButton.B,allPlayerSelections[i].slot))
						{
							playerhascontrol = false;
						}
					}
				}

				if (playerhascontrol)
				{
					PlaySound(sfx_back);

					for (int i=0;i<allPlayerSelections.Length;i++)
					{
						allPlayerSelections[i].joined = false;
						allPlayerSelections[i].ready = false;
					}
				
					inputWait = 2;

					if (!GlobalBuildStuff.exhibitionMode)
					{
						GlobalJunk.currentMenu = "main";
					}
					else
					{
						GlobalJunk.currentMenu = "pressstart";
					}

					return;
				}
			}

			// Playing reholster and jumping to its end holds the holstered pose while the panel
			// waits for a join.
			animObj.GetComponent<Animation>().Play("reholster");
			animObj.GetComponent<Animation>()["reholster"].normalizedTime = 1;

		}
		else if (joined && !ready)
		{
			animObj.GetComponent<Animation>().Play("reholster");

			bool pressingLeft = false;

			bool pressingRight = false;

			if (slot != GamepadSlot.keyboard)
			{
				if (Ginput.GetButtonDown(GamepadButton.LSTICK_LEFT, slot) || Ginput.GetButtonDown(GamepadButton.DPAD_LEFT, slot))
				{
					pressingLeft = true;
				}
			}

			if (slot != GamepadSlot.keyboard)
			{
				if (Ginput.GetButtonDown(GamepadButton.LSTICK_RIGHT, slot) || Ginput.GetButtonDown(GamepadButton.DPAD_RIGHT, slot))
				{
					pressingRight = true;
				}
			}

			if (slot == GamepadSlot.keyboard)
			{
				if (Kinput.GetKeyDown("left"))
				{
					pressingLeft = true;
				}
			}

			if (slot == GamepadSlot.keyboard)
			{
				if (Kinput.GetKeyDown("right"))
				{
					pressingRight = true;
				}
			}

			// Moving left below 0 wraps to the last character, or to the one before it when the
			// stranger is not unlocked. With 8 renderers, 0 becomes 7, or 6 when locked.
			if (pressingLeft)
			{
				chara--;
				PlaySound (sfx_highlight);
				if (chara < 0)
				{
					chara = charaRenderers.Length-1;
					if (!GlobalJunk.strangerUnlocked)
					{
						chara--;
					}
				}
				GlobalJunk.SetLastCharaSelected(slot,chara);

				SetChara (chara);
				// The portrait starts at -90 and turns back to 0, so it spins in from the opposite
				// side to a right press. The cursor is pushed out and lerps home at the end of the
				// call.
				portraitRot = -90;
				cursors[0].transform.localPosition = cursorStartPositions[0] - Vector3.right * 0.25f;
			}

			if (pressingRight)
			{
				chara++;
				PlaySound (sfx_highlight);

				// When the stranger is locked, the last index is skipped. With 8 renderers, moving
				// right from 6 gives 7, which is reset to 0.
				if (!GlobalJunk.strangerUnlocked && chara >= charaRenderers.Length-1)
				{
					chara = 0;
				}
				
				if (chara >= charaRenderers.Length)
				{
					chara = 0;
				}

				GlobalJunk.SetLastCharaSelected(slot,chara);

				SetChara(chara);
				portraitRot = 90;
				cursors[1].transform.localPosition = cursorStartPositions[1] + Vector3.right * 0.25f;
			}

			// Another ready panel holding the same character blocks readying, and the crossout
			// lines are shown further down.
			for (int i=0;i<allPlayerSelections.Length;i++)
			{
				if (allPlayerSelections[i] != this)
				{
					if (allPlayerSelections[i].chara == chara && allPlayerSelections[i].ready==true)
					{
						limitThisToOnePerChara = true;
					}
				}
			}

			bool pressingback = false;

			if (slot != GamepadSlot.keyboard)
			{
				if (Ginput.GetButtonDown(GamepadButton.B, slot))
				{
					pressingback = true;
				}
			}

			if (slot == GamepadSlot.keyboard)
			{
				if (Kinput.GetKeyDown("Reload"))
				{
					pressingback = true;
				}
			}

			bool pressingready = false;

			if (slot != GamepadSlot.keyboard)
			{
				if (Ginput.GetButtonDown(GamepadButton.A, slot))
				{
					pressingready = true;
				}
			}

			if (slot == GamepadSlot.keyboard)
			{
				if (Kinput.GetKeyDown("Move"))
				{
					pressingready = true;
				}
			}

			// Ready is checked before back, so pressing both in one frame readies the panel.
			if (pressingready && !limitThisToOnePerChara)
			{
				PlaySound(sfx_select);
				ready = true;
			}
			else if (pressingback)
			{
				PlaySound(sfx_back);

				for (int i=0;i<allPlayerSelections.Length;i++)
				{
					// Every panel waits three calls before B can quit the menu, so this press does
					// not also leave the screen through an unjoined panel.
					allPlayerSelections[i].quitwait = 3;
				}

				joined = false;
			}

		}
		else if (joined && ready)
		{
			animObj.GetComponent<Animation>().CrossFade("aim",0.1f);

			bool pressingback = false;

			if (slot != GamepadSlot.keyboard)
			{
				if (Ginput.GetButtonDown(GamepadButton.B, slot))
				{
					pressingback = true;
				}
			}

			if (slot == GamepadSlot.keyboard)
			{
				if (Kinput.GetKeyDown("Reload"))
				{
					pressingback = true;
				}
			}

			if (pressingback)
			{
				PlaySound(sfx_back);
				ready = false;
				animObj.GetComponent<Animation>().Play("reholster");
				// Restarts reholster partway through, at 0.4 of its length.
				animObj.GetComponent<Animation>()["reholster"].normalizedTime = 0.4f;
			}

		}

		joinButtonSprite.enabled = false;

		if (joined == false)
		{
			nameText.SetText("");

			// A target of 90 makes the portrait spin away, and SetChara(-1) hides every character.
			targetPortraitRot = 90;
			
			joinText.GetComponent<Renderer>().enabled = true;
			SetChara(-1);
			readyText.GetComponent<Renderer>().enabled = false;
			nameText.GetComponent<Renderer>().enabled = false;

			for (int i=0;i<crossoutLines.Length;i++)
			{
				crossoutLines[i].enabled = false;
			}

			for (int i=0;i<cursors.Length;i++)
			{
				cursors[i].enabled = false;
			}

            joinButtonSprite.enabled = true;
		}
		else if (joined == true)
		{
			string namePrefix = "";

			// lastNumber ends as the highest index among joined panels, and that panel gets "AND "
			// when at least two panels are joined. For example, with panels 0 and 2 joined, panel
			// 2 shows "AND " before its name.
			int lastNumber = 0;
			int thisNumber = 0;
			int pCount = 0;

			for (int i=0;i<allPlayerSelections.Length;i++)
			{
				if (allPlayerSelections[i] == this)
				{
					thisNumber = i;
				}
				if (allPlayerSelections[i].joined)
				{
					lastNumber = i;
					pCount++;
				}
			}

			if (lastNumber == thisNumber && pCount >= 2)
			{
				namePrefix = "AND ";
			}

			nameText.SetText(namePrefix+GlobalJunk.GetName(chara));

			if (limitThisToOnePerChara == false)
			{
				for (int i=0;i<crossoutLines.Length;i++)
				{
					crossoutLines[i].enabled = false;
				}
			}
			else
			{
				for (int i=0;i<crossoutLines.Length;i++)
				{
					crossoutLines[i].enabled = true;
				}
			}

			joinText.GetComponent<Renderer>().enabled = false;
			SetChara(chara);

			nameText.GetComponent<Renderer>().enabled = true;

			if (ready == false)
			{
				for (int i=0;i<cursors.Length;i++)
				{
					cursors[i].enabled = true;
				}

				readyText.GetComponent<Renderer>().enabled = false;
			}
			else if (ready == true)
			{
				readyText.GetComponent<Renderer>().enabled = true;

				for (int i=0;i<cursors.Length;i++)
				{
					cursors[i].enabled = false;
				}
			}
		}

		// Moves portraitRot toward the target at 500 degrees per second and clamps it so it never
		// overshoots; at a deltaTime of 0.02 it moves 10 per call.
		if (targetPortraitRot < portraitRot)
		{
			portraitRot -= Time.deltaTime * 500;
			if (portraitRot < targetPortraitRot)
			{
				portraitRot = targetPortraitRot;
			}
		}
		else
		{
			portraitRot += Time.deltaTime * 500;
			if (portraitRot > targetPortraitRot)
			{
				portraitRot = targetPortraitRot;
			}
		}

		// Yaw is offset by twice portraitRot, so 90 turns the model 180 degrees from its base and
		// 0 leaves it at the base.
		animObj.transform.localEulerAngles = new Vector3(animObjRot.x, animObjRot.y - portraitRot * 2, animObjRot.z);

		// The cursors ease back toward their rest positions, closing deltaTime*10 of the gap on
		// each call.
		cursors[0].transform.localPosition = Vector3.Lerp(cursors[0].transform.localPosition,cursorStartPositions[0],Time.deltaTime*10);
		cursors[1].transform.localPosition = Vector3.Lerp(cursors[1].transform.localPosition,cursorStartPositions[1],Time.deltaTime*10);
	}

}
