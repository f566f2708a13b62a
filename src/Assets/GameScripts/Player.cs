/*
 * Runs one duellist standing on a graph of map nodes. Each Update clears the per-frame press flags
 * and aim vector, then fills them from a gamepad, keyboard and mouse, or the bot logic. Those
 * inputs then drive facing, moving, reloading and shooting, in that order. Node occupancy is
 * shared through MapNode.currentPlayer, which blocks moves and is what the bot's line-of-sight
 * walk looks for. Start needs match to be set and this player listed in match.players.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public MapNode currentMapNode;//where i am right now
	MapNode facingMapNode;//where im facing
	/// <summary>
	/// Unit direction toward facingMapNode when one was found, otherwise the raw input direction;
	/// moving and shooting both read it.
	/// </summary>
	[HideInInspector]
	public Vector3 lookDir = Vector3.forward;
	public Renderer scarfRenderer;
	public GameObject dustCloudPrefab;
	public GamepadSlot gamepad;
	public bool bot;
	/// <summary>
	/// stallScaler runs from 1 to 0 at this rate, so a stall lasts a quarter second.
	/// </summary>
	float stallSpeed = 4f;
	/// <summary>
	/// Values 0 to 5 pick a death clip array and 0 to 6 a winner animation; -1 matches none of
	/// them.
	/// </summary>
	public int characterIndex = -1;
	public Transform aimer;
	public Transform headaimer;
	Vector3 inputDir = Vector3.zero;
	public Transform aimPointer;
	public Renderer aimRenderer;
	/// <summary>
	/// Alpha of the aim pointer, held in 0..1 and moved 4 per second, so a full fade takes 0.25 s.
	/// </summary>
	float aimFade = 0f;
	public bool winner;
	public Renderer playerMeshRenderer;
	public GameObject animObj;
	/// <summary>
	/// Index into otherPlayers, or -1 when no living opponent was found.
	/// </summary>
	int aiTarget = -1;
	Vector3 aiAim = Vector3.zero;
	/// <summary>
	/// Chosen in one BotAction call and carried out in the next; "" means only wait.
	/// </summary>
	string nextAIAction = "";
	/// <summary>
	/// Kept across frames so keyboard aim holds while the mouse is still.
	/// </summary>
	Vector3 lastMouse = Vector3.zero;
	public GameObject headBone;
	bool stalled;
	float stallScaler;
	[HideInInspector]
	public bool dead;
	public GameObject bulletPrefab;
	public bool gunReady;
	/// <summary>
	/// Records that the outline colour was changed, so it is set back to black only once.
	/// </summary>
	bool setWhiteOutlines;
	public MeshFBF bulletImpactAnim;
	[HideInInspector]
	public MatchManager match;

	public AudioSource sound;
	public AudioClip fastShotSFX;
	public AudioClip slowShotSFX;
	public AudioClip drawGunSFX;
	public AudioClip[] dieSFXrebel;
	public AudioClip[] dieSFXscoundrel;
	public AudioClip[] dieSFXpatriot;
	public AudioClip[] dieSFXwidow;
	public AudioClip[] dieSFXbaron;
	public AudioClip[] dieSFXlaw;
	public AudioClip dustStepSFX;
	public AudioClip triggerClickSFX;
	public AudioClip spinChamberSFX;
	public AudioClip loadBulletSFX;

	void Start()
	{
		if(!GlobalBuildStuff.trailerVersion)
		{
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		}

		shotFootBloodSquirt.squirting = false;
		bulletCount = GlobalJunk.maxBullets;
		if (GlobalJunk.startWithUnloadedGuns)
		{
			gunEmpty = true;
			bulletCount = 0;
		}
		// A maxBullets of -1 is unlimited mode: the count stays at 1 and ShootNow never lowers it.
		if (GlobalJunk.maxBullets == -1)
		{
			gunEmpty = false;
			bulletCount = 1;
		}

		// Counts shells loaded since the last ejection; EmptyBullets ejects this many when full
		// reloads are required.
		shellsLoaded = bulletCount;

		// Claims the node; moves into it are refused and bot sight checks find this player through
		// it.
		currentMapNode.currentPlayer = this;
		transform.position = currentMapNode.transform.position;
		// If no neighbour lines up with transform.forward, facingMapNode stays null and ShootNow
		// does nothing until FacingCheck finds one.
		int faceNodeIndex = currentMapNode.GetFacingNode(transform.forward, 0.9f);
		if (faceNodeIndex != -1)
			lookDir = (currentMapNode.connectedNodes[faceNodeIndex].transform.position - currentMapNode.transform.position).normalized;
		if (faceNodeIndex != -1)
			facingMapNode = currentMapNode.connectedNodes[faceNodeIndex];
		// A gamepad left at the enum's default value means no controller, so the player is
		// bot-driven.
		if (gamepad == default(GamepadSlot))
			bot = true;

		// The array is one shorter than match.players, so this player must appear there exactly
		// once or the copy loop overruns it.
		otherPlayers = new Player[match.players.Length - 1];
		int count = 0;
		for (int i = 0; i < match.players.Length; i++)
		{
			if (match.players[i] != this)
			{
				otherPlayers[count] = match.players[i];
				count++;
			}
		}
	}

	/// <summary>
	/// Before the draw, the bot presses move on about 1% of frames (only a roll of 99 passes) or
	/// after 5 s; with the gun holstered, that press draws it in Update.
	/// </summary>
	void AI()
	{
		if (!gunReady && !match.helpScreen)
		{
			aiCounter += Time.deltaTime;
			if (Random.Range(0, 100) > 98 || aiCounter > 5f)
			{
				movePressed = true;
				aiCounter = 0f;
				aiAim = transform.forward;
			}
		}
		else if (match.action)
		{
			// The difficulty scales how fast the countdown runs: at level 0 a 0.4 s delay takes
			// about 1.14 s.
			float timescaler = 1f;
			if (GlobalJunk.aiLevel == 0)
				timescaler = 0.35f;
			if (GlobalJunk.aiLevel == 1)
				timescaler = 0.6f;
			if (GlobalJunk.aiLevel == 3)
				timescaler = 1.4f;
			if (GlobalJunk.aiLevel == 4)
				timescaler = 2f;

			aiCounter -= Time.deltaTime * timescaler;

			if (aiCounter < 0f)
				BotAction();
		}
	}

	/// <summary>
	/// Carries out the action picked on the previous call and sets the next delay, then picks a new
	/// target and action. For example, "move" waits 0.1 to 0.2 s times 1 to 3, so 0.1 to 0.6 s.
	/// </summary>
	void BotAction()
	{
		//loop to get the nearest alive player
		//figure out the immediate direction (up down left or right)
		//set a movment/turning counter which determines when it will make a move (initially this will be slower actions)
		//have the ai make a decision of really it wants to attack
		inputDir = aiAim;
		if (nextAIAction == "")
			aiCounter = Random.Range(0.1f, 0.3f);

		if (nextAIAction == "move")
		{
			aiCounter = Random.Range(0.1f, 0.2f);
			movePressed = true;
		}
		if (nextAIAction == "reload")
		{
			aiCounter = Random.Range(0.1f, 0.2f);
			reloadPressed = true;
		}
		if (nextAIAction == "shootfast")
		{
			aiCounter = Random.Range(0.2f, 0.4f);
			shootfastPressed = true;
		}
		if (nextAIAction == "shootslow")
		{
			aiCounter = Random.Range(0.3f, 0.5f);
			shootslowPressed = true;
		}
		aiCounter *= Random.Range(1.0f, 3.0f);

		// When the gun is empty, a shot becomes a reload half the time, and the target and aim are
		// kept unchanged.
		if (nextAIAction == "shootfast" || nextAIAction == "shootslow")
			if ((bulletCount <= 0) && Random.Range(0, 10) < 5)
			{
				nextAIAction = "reload";
				return;
			}

		nextAIAction = "";
		aiTarget = -1;
		// Picks the nearest living opponent within 1000 units.
		float nearest = 1000f;
		for (int i = 0; i < otherPlayers.Length; i++)
		{
			float thisDist = Vector3.Distance(transform.position, otherPlayers[i].transform.position);
			if (otherPlayers[i].dead == false && thisDist < nearest)
			{
				aiTarget = i;
				nearest = thisDist;
			}
		}
		if (aiTarget == -1)
			return;

		Vector3 aimdir = (otherPlayers[aiTarget].transform.position - transform.position).normalized;
		// Snaps the aim to the connected node whose direction has the largest dot product with the
		// line to the target.
		float bestDot = -1f;
		int bestNode = -1;
		for (int i = 0; i < currentMapNode.connectedNodes.Length; i++)
		{
			Vector3 thisDirection = (currentMapNode.connectedNodes[i].transform.position - currentMapNode.transform.position).normalized;
			float str = Vector3.Dot(aimdir, thisDirection);
			if (str > bestDot)
			{
				bestDot = str;
				bestNode = i;
			}
		}

		if (bestNode != -1)
			aimdir = (currentMapNode.connectedNodes[bestNode].transform.position - currentMapNode.transform.position).normalized;

		aiAim = aimdir;

		// In about 35% of calls the previous aiAim, set at the top, stays as this frame's input.
		if (Random.Range(0, 100) < 65)
			inputDir = aiAim;

		// A partly empty gun reloads on 4 of 200 rolls (2%); with full reloads required, an empty
		// gun always reloads.
		if ((bulletCount < GlobalJunk.maxBullets && Random.Range(0, 200) > 195) || (GlobalJunk.requireFullReload && gunEmpty))
		{
			nextAIAction = "reload";
			return;
		}

		if (AITargetInSight(aiAim))
		{
			if (Random.Range(0, 100) < 95)
				nextAIAction = "shootfast";
			else
				nextAIAction = "shootslow";
			// A shot is scheduled sooner: the delay is halved.
			aiCounter *= 0.5f;
		}
		else
			nextAIAction = "move";
	}

	/// <summary>
	/// Walks straight along the nodes from the current node, each step continuing the previous
	/// segment's direction. It returns true only if the target's node is reached; other occupants
	/// don't stop the walk.
	/// </summary>
	bool AITargetInSight(Vector3 aimdircheck)
	{
		int faceNodeIndex = currentMapNode.GetFacingNode(aimdircheck);
		if (faceNodeIndex == -1)
			return false;
		MapNode thisNode = currentMapNode.connectedNodes[faceNodeIndex];
		MapNode prevnode = currentMapNode;
		Vector3 thisDirection = aimdircheck;
		bool inSight = false;
		bool ended = false;
		// Caps the walk at 100 steps so a loop of nodes can't hang it.
		int safe = 0;
		while (ended == false && safe < 100)
		{
			safe++;
			if (thisNode.currentPlayer != null)
				if (thisNode.currentPlayer == otherPlayers[aiTarget])
				{
					ended = true;
					inSight = true;
				}

			thisDirection = (thisNode.transform.position - prevnode.transform.position).normalized;

			if (ended == false)
			{
				int newFaceNodeIndex = thisNode.GetFacingNode(thisDirection, 0.9f);
				if (newFaceNodeIndex == -1)
					ended = true;
				else
				{
					prevnode = thisNode;
					thisNode = thisNode.connectedNodes[newFaceNodeIndex];
				}
			}
		}
		return inSight;
	}

	public void DieNow()
	{
		// Vector3.up is used as the marker for "no killer position", which skips the turn and
		// impact effect.
		DieNow(Vector3.up);
	}

	public void DieNow(Vector3 killerSource)
	{
		// Repeated calls do nothing once dead.
		if (dead)
			return;
		dead = true;
		if (killerSource != Vector3.up)
		{
			animObj.transform.LookAt(killerSource);
			// The impact effect faces the killer at a fixed height of 1.
			bulletImpactAnim.transform.parent.LookAt(new Vector3(killerSource.x, 1f, killerSource.z));
			bulletImpactAnim.playing = true;
		}
		string ani = "die";
		// Rolls 0-9 give die2, 10-19 die3, 20-29 die, one third each.
		int whichanim = Random.Range(0, 30);
		if (whichanim < 10)
			ani = "die2";
		else if (whichanim < 20)
			ani = "die3";

		animObj.GetComponent<Animation>().Play(ani);
		animObj.GetComponent<Animation>()[ani].speed = 1f;
		animObj.GetComponent<Animation>()[ani].normalizedTime = 0f;

		// Frees the node so others can step there, unless corpses are set to block.
		if (GlobalJunk.cantStandOnCorpses == false)
			currentMapNode.currentPlayer = null;

		if (characterIndex == 0)
			sound.PlayOneShot(dieSFXrebel[Random.Range(0, dieSFXrebel.Length)]);
		if (characterIndex == 1)
			sound.PlayOneShot(dieSFXscoundrel[Random.Range(0, dieSFXscoundrel.Length)]);
		if (characterIndex == 2)
			sound.PlayOneShot(dieSFXpatriot[Random.Range(0, dieSFXpatriot.Length)]);
		if (characterIndex == 3)
			sound.PlayOneShot(dieSFXwidow[Random.Range(0, dieSFXwidow.Length)]);
		if (characterIndex == 4)
			sound.PlayOneShot(dieSFXbaron[Random.Range(0, dieSFXbaron.Length)]);
		if (characterIndex == 5)
			sound.PlayOneShot(dieSFXlaw[Random.Range(0, dieSFXlaw.Length)]);

		// Cappy Stuff 👽
		if (Cappy.cappy)
		{
			if (characterIndex == 0)
				Cappy.cappy.RecordAudioClip(dieSFXrebel[Random.Range(0, dieSFXrebel.Length)].name, sound.transform.position);
			if (characterIndex == 1)
				Cappy.cappy.RecordAudioClip(dieSFXscoundrel[Random.Range(0, dieSFXscoundrel.Length)].name, sound.transform.position);
			if (characterIndex == 2)
				Cappy.cappy.RecordAudioClip(dieSFXpatriot[Random.Range(0, dieSFXpatriot.Length)].name, sound.transform.position);
			if (characterIndex == 3)
				Cappy.cappy.RecordAudioClip(dieSFXwidow[Random.Range(0, dieSFXwidow.Length)].name, sound.transform.position);
			if (characterIndex == 4)
				Cappy.cappy.RecordAudioClip(dieSFXbaron[Random.Range(0, dieSFXbaron.Length)].name, sound.transform.position);
			if (characterIndex == 5)
				Cappy.cappy.RecordAudioClip(dieSFXlaw[Random.Range(0, dieSFXlaw.Length)].name, sound.transform.position);
		}
	}

	//firing illegally shoots self in the foot -> cant move for like half a second

	void Update()
	{
		// Clearing this whenever bullets are loaded lets the next EmptyBullets eject again; it
		// runs before the pause check.
		if (bulletCount > 0)
			bulletsEmptied = false;

		if (match.paused)
			return;

		// The winner replays its character's reholster animation every frame and skips all other
		// logic.
		if (winner)
		{
			string winanim = "reholster";
			if (characterIndex == 0)
				winanim = "reholsterThrow";
			if (characterIndex == 1)
				winanim = "reholsterHattip";
			if (characterIndex == 2)
				winanim = "reholsterLook";
			if (characterIndex == 3)
				winanim = "reholsterLook";
			if (characterIndex == 4)
				winanim = "reholster";
			if (characterIndex == 5)
				winanim = "reholster";
			if (characterIndex == 6)
				winanim = "reholsterHattip";
			animObj.GetComponent<Animation>().Play(winanim);
			return;
		}

		if (shotFoot && shotFootWait >= 0f)
			shotFootBloodSquirt.squirting = true;
		else
			shotFootBloodSquirt.squirting = false;

		if (match == null)
		{
			DieNow();
			return;
		}
		// A dead player only fades the pointer out.
		if (dead)
		{
			aimFade -= Time.deltaTime * 4f;
			if (aimFade < 0f)
				aimFade = 0f;
			aimRenderer.material.color = new Color(1f, 1f, 1f, aimFade);
			return;
		}

		if (stalled)
		{
			stallScaler -= Time.deltaTime * stallSpeed;
			// t = 1 - stallScaler, so the body starts at the blocked node and slides back to its
			// own node over 0.25 s.
			transform.position = Vector3.Lerp(facingMapNode.transform.position, currentMapNode.transform.position, 1f - stallScaler);
			if (stallScaler <= 0f)
				stalled = false;
			else
			{
				animObj.GetComponent<Animation>().Play("die");
				return;
			}
		}

		transform.position = currentMapNode.transform.position;

		//reset input
		inputDir = Vector3.zero;
		movePressed = false;
		reloadPressed = false;
		shootfastPressed = false;
		shootslowPressed = false;

		if (bot == false)
		{
			if (gamepad != GamepadSlot.keyboard)
			{
				if (Ginput.GetButtonDown(GamepadButton.A, gamepad))
					movePressed = true;
				if (Ginput.GetButtonDown(GamepadButton.B, gamepad))
					reloadPressed = true;
				if (Ginput.GetButtonDown(GamepadButton.LB, gamepad))
					shootslowPressed = true;
				if (Ginput.GetButtonDown(GamepadButton.RB, gamepad))
					shootfastPressed = true;

				// Stick axes are projected onto the camera's right and forward vectors, so aim is
				// relative to the screen.
				inputDir += GameCam.main.transform.right * Ginput.GetAxis(GamepadButton.LSTICK_X, gamepad);
				inputDir += GameCam.main.transform.forward * Ginput.GetAxis(GamepadButton.LSTICK_Y, gamepad);
			}
			else
			{
				if (Kinput.GetKeyDown("Move"))
					movePressed = true;
				if (Kinput.GetKeyDown("Reload"))
					reloadPressed = true;
				if (Kinput.GetKeyDown("ShootSlow"))
					shootslowPressed = true;
				if (Kinput.GetKeyDown("ShootFast"))
					shootfastPressed = true;

				var mousecheck = new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0f);
				// Mouse movement of 0.05 or less is ignored and lastMouse keeps the previous
				// direction; normalising makes mouse speed irrelevant.
				if (mousecheck.magnitude > 0.05f)
				{
					lastMouse = Vector3.zero;
					mousecheck.Normalize();
					lastMouse += GameCam.main.transform.right * mousecheck.x;
					lastMouse += GameCam.main.transform.forward * mousecheck.y;
				}
				inputDir = lastMouse;
			}
		}
		else
		{
			AI();
		}

		// Aim stays flat on the ground plane.
		inputDir.y = 0f;

		// During the foot-shot wait, aiming is frozen.
		if (shotFoot && shotFootWait >= 0f)
			inputDir = Vector3.zero;

		bool showaimer = false;
		// pointerArrowSetting 0 shows the pointer only before the action, 1 always, and 2 never.
		if (inputDir.magnitude > 0.6f)
		{
			if (match.action == false && GlobalJunk.pointerArrowSetting == 0)
				showaimer = true;
			if (match.action == false && GlobalJunk.pointerArrowSetting == 1)
				showaimer = true;
			if (match.action == true && GlobalJunk.pointerArrowSetting == 1)
				showaimer = true;
		}

		if (GlobalJunk.pointerArrowSetting == 2)
			showaimer = false;

		// The pointer is also hidden when dead or when at most one player is left alive.
		if (dead == true || match.action && match.totalAlive <= 1)
			showaimer = false;

		if (showaimer)
		{
			aimFade += Time.deltaTime * 4f;
			if (aimFade > 1f)
				aimFade = 1f;
		}
		else
		{
			aimFade -= Time.deltaTime * 4f;
			if (aimFade < 0f)
				aimFade = 0f;
		}
		aimRenderer.material.color = new Color(1f, 1f, 1f, aimFade);


		if (inputDir.magnitude > 0.6f)
		{
			FacingCheck(inputDir.normalized);
		}
		else if (match.action == false)
		{
			FacingCheck(animObj.transform.forward);
		}
		//move & reload
		//hitting move - when it works - makes you move and when it doesnt it will crouch
		//reload incriments the bullet counter - if the bullets are too high just reset to the normal number

		if (shotFoot && match.action)
			shotFootWait -= Time.deltaTime;

		// A move needs the gun drawn and the action started. The target node must be empty and not
		// obstructed by a bullet, per match.BulletObstructing; otherwise the player ducks and may
		// stall.
		if (movePressed && gunReady && match.action)
		{
			//move
			int faceMapNodeIndex = currentMapNode.GetFacingNode(lookDir);
			if (faceMapNodeIndex != -1)
			{
				if (shotFoot == false || shotFootWait < 0f)
				{
					// shotFoot is never cleared in this class, so after the penalty every move,
					// reload or shot restarts the half-second wait.
					if (shotFoot)
						shotFootWait = shotFootDelay;

					if (currentMapNode.connectedNodes[faceMapNodeIndex].currentPlayer == null && match.BulletObstructing(currentMapNode, currentMapNode.connectedNodes[faceMapNodeIndex]) == false)
					{
						KickUpDust(currentMapNode.transform.position, currentMapNode.connectedNodes[faceMapNodeIndex].transform.position);
						currentMapNode.currentPlayer = null;
						currentMapNode = currentMapNode.connectedNodes[faceMapNodeIndex];
						currentMapNode.currentPlayer = this;

						// Alternates the two step animations.
						quickstepAB = !quickstepAB;
						if (quickstepAB == false)
						{
							animObj.GetComponent<Animation>().Play("quickstep");
							animObj.GetComponent<Animation>()["quickstep"].speed = 2f;
						}
						else
						{
							animObj.GetComponent<Animation>().Play("quickstepb");
							animObj.GetComponent<Animation>()["quickstepb"].speed = 2f;
						}

						sound.PlayOneShot(dustStepSFX);
						if (Cappy.cappy)
						{
							Cappy.cappy.RecordAudioClip(dustStepSFX.name, sound.transform.position);
						}

						// Faces again from the new node, since its neighbours differ.
						if (inputDir.magnitude > 0.6f)
						{
							FacingCheck(inputDir.normalized);
						}
						else
						{
							FacingCheck(lookDir.normalized);
						}

					}
					else
					{
						if (GlobalJunk.stalling)
						{
							stalled = true;
							stallScaler = 1f;
						}
						animObj.GetComponent<Animation>().Play("duck");
					}
				}
			}
		}

		if (reloadPressed && gunReady && match.action)
		{
			//reload
			if (gunEmpty || (GlobalJunk.requireFullReload == false && bulletCount <= GlobalJunk.maxBullets))
			{
				if (shotFoot == false || shotFootWait < 0f)
				{
					// Spent shells are ejected before the first load: all loaded shells in full
					// mode, only the fired ones otherwise.
					if (GlobalJunk.requireFullReload && bulletCount <= 0)
						EmptyBullets(false);
					if (GlobalJunk.requireFullReload == false && shellsToEmpty > 0)
						EmptyBullets(false);

					bulletCount++;
					shellsLoaded++;
					if (shotFoot)
						shotFootWait = shotFootDelay;
					if (bulletCount <= GlobalJunk.maxBullets)
					{
						sound.PlayOneShot(loadBulletSFX);
						if (Cappy.cappy)
						{
							Cappy.cappy.RecordAudioClip(loadBulletSFX.name, sound.transform.position);
						}
						animObj.GetComponent<Animation>().Play("loadBullet");
					}
					else
					{
						bulletCount = GlobalJunk.maxBullets;
						if (GlobalJunk.maxBullets == -1)
							bulletCount = 1;
						sound.PlayOneShot(spinChamberSFX);
						if (Cappy.cappy)
						{
							Cappy.cappy.RecordAudioClip(spinChamberSFX.name, sound.transform.position);
						}
						gunEmpty = false;
						animObj.GetComponent<Animation>().Play("spinCylinder");
					}
				}
			}
		}

		//shoot
		if (shootslowPressed && gunReady)
		{
			if (match.action)
				ShootNow(false);
			else
				ShootEarlyPenalty();
		}
		if (shootfastPressed && gunReady)
		{
			if (match.action)
				ShootNow(true);
			else
				ShootEarlyPenalty();
		}

		if (match.action)
		{
			if (shotFoot && shotFootWait >= 0f)
			{
				animObj.GetComponent<Animation>().CrossFade("duck");
			}
			else
			{
				animObj.GetComponent<Animation>().CrossFade("aim", 0.4f);
			}
		}
		else
		{
			if(dead == false)
			{
				if (gunReady)
					animObj.GetComponent<Animation>().CrossFade("duck");
				else
					animObj.GetComponent<Animation>().CrossFade("holstered");
			}
		}

		// Each frame the aimer slerps a share of the way toward lookDir: at 60 fps, 12/60 = 0.2 of
		// the remaining angle.
		aimer.position = transform.position;
		Quaternion rotBefore = aimer.rotation;
		aimer.LookAt(aimer.position + lookDir);
		aimer.rotation = Quaternion.Slerp(rotBefore, aimer.rotation, Time.deltaTime * 12f);

		animObj.transform.rotation = aimer.rotation;

		// This runs after the move and shoot checks, which need gunReady, so the press that draws
		// the gun does not also act.
		if (shootfastPressed || shootslowPressed || movePressed)
		{
			if (gunReady == false && match.helpScreen == false)
			{
				gunReady = true;
				animObj.GetComponent<Animation>().Play("duck");

				sound.PlayOneShot(drawGunSFX);
				if (Cappy.cappy)
				{
					Cappy.cappy.RecordAudioClip(drawGunSFX.name, sound.transform.position);
				}
			}
			else if (match.helpScreen == true)
			{
				match.helpScreen = false;
			}
		}

		if (gunReady == true && match.action == false && dead == false)
		{
			// The outline grey pulses between 0.0 and 0.4 around 0.2 while drawn and waiting.
			float tim = Mathf.Sin(Time.time * 13f) * 0.2f;
			Color desiredCol = new Color(0.2f + tim, 0.2f + tim, 0.2f + tim, 1);

			foreach (var mat in playerMeshRenderer.materials)
				mat.SetColor("_OutlineColor", desiredCol);
			setWhiteOutlines = true;
		}
		else if (match.action == true && setWhiteOutlines == true)
		{
			foreach (var mat in playerMeshRenderer.materials)
				mat.SetColor("_OutlineColor", Color.black);
			setWhiteOutlines = false;
		}
		else if (dead == true && setWhiteOutlines == true)
		{
			foreach (var mat in playerMeshRenderer.materials)
				mat.SetColor("_OutlineColor", Color.black);
			setWhiteOutlines = false;
		}

		// Snaps to the node again, because a move this frame may have changed currentMapNode.
		transform.position = currentMapNode.transform.position;
	}

	/// <summary>
	/// During the action, lookDir snaps to a neighbour's direction; with no neighbour,
	/// facingMapNode becomes null and shooting is impossible. Before the action only the head and
	/// pointer turn, and only when within 90 degrees of lookDir.
	/// </summary>
	void FacingCheck(Vector3 faceCheckDir)
	{
		faceCheckDir.Normalize();
		//turn towards wherever input is
		//if we are aiming and blocked, we wont move
		//if we are not aiming (aimer has no where to go) we turn to wherever and can move

		if (match.action)
		{
			headaimer.LookAt(transform.position + faceCheckDir);
			aimPointer.LookAt(transform.position + faceCheckDir);

			int faceMapNodeIndex = currentMapNode.GetFacingNode(faceCheckDir);
			if (faceMapNodeIndex != -1)
			{
				facingMapNode = currentMapNode.connectedNodes[faceMapNodeIndex];
				lookDir = (facingMapNode.transform.position - currentMapNode.transform.position).normalized;
				aimPointer.LookAt(facingMapNode.transform.position);
			}
			else
			{
				facingMapNode = null;
				lookDir = faceCheckDir.normalized;
			}
		}
		else
		{
			if (Vector3.Dot(faceCheckDir, lookDir.normalized) > 0f)
			{
				headaimer.LookAt(transform.position + faceCheckDir);
				aimPointer.LookAt(transform.position + faceCheckDir);
			}
		}
	}

	/// <summary>
	/// Shots fired since the last ejection; EmptyBullets ejects this many when partial reloads are
	/// allowed.
	/// </summary>
	int shellsLoaded;
	int shellsToEmpty;

	/// <summary>
	/// Runs once per emptying, guarded by bulletsEmptied, which Update clears when bullets return.
	/// It spawns shells at the gun with a small random push; unshot marks live rounds dumped by the
	/// early-draw penalty.
	/// </summary>
	void EmptyBullets(bool unshot)
	{
		if (bulletsEmptied)
			return;
		bulletsEmptied = true;

		int shellsToCreate = shellsLoaded;
		if (GlobalJunk.requireFullReload == false)
			shellsToCreate = shellsToEmpty;
		for (int i = 0; i < shellsToCreate; i++)
		{
			GameObject n = Instantiate(bulletShellPrefab);
			n.transform.position = gunTransform.position;
			n.GetComponent<BulletShell>().forces = new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.1f, 0f), Random.Range(-0.2f, 0.2f));
			if (unshot)
				n.GetComponent<BulletShell>().unshot = true;
		}

		shellsLoaded = 0;
		shellsToEmpty = 0;
	}

	/// <summary>
	/// Spawns a cloud every 0.3 to 0.5 units along the step. Age falls from about 0.9 at the start
	/// to 0 at the end: with dist 1, the cloud at 0.5 gets 0.45.
	/// </summary>
	void KickUpDust(Vector3 pFrom, Vector3 pTo)
	{
		float dist = Vector3.Distance(pFrom, pTo);
		Vector3 dir = (pTo - pFrom);
		dir.Normalize();
		for (float i = 0.001f; i < dist; i += Random.Range(0.3f, 0.5f))
		{
			GameObject n = Instantiate(dustCloudPrefab);
			n.transform.position = pFrom + (dir * i);
			n.GetComponent<DustCloudScript>().age = (1f - (i / dist)) * 0.9f;
		}
	}

	/// <summary>
	/// Skipped once the foot is already shot. The three settings are independent, so bullet loss,
	/// foot shot and backfire death can all apply together.
	/// </summary>
	void ShootEarlyPenalty()
	{
		if (shotFoot)
			return;

		if (GlobalJunk.earlyDrawLoseAllBullets)
		{
			bulletCount = 0;
			gunEmpty = true;
			EmptyBullets(true);
			sound.PlayOneShot(triggerClickSFX);
			if (Cappy.cappy)
			{
				Cappy.cappy.RecordAudioClip(triggerClickSFX.name, sound.transform.position);
			}
			if (GlobalJunk.earlyDrawBackfire == false && GlobalJunk.earlyDrawShootFoot == false)
				animObj.GetComponent<Animation>().Play("shotEmpty");
		}
		if (GlobalJunk.earlyDrawShootFoot)
		{
			shotFoot = true;
			sound.PlayOneShot(fastShotSFX);
			if (Cappy.cappy)
			{
				Cappy.cappy.RecordAudioClip(fastShotSFX.name, sound.transform.position);
			}
			shotFootWait = shotFootDelay;
			animObj.GetComponent<Animation>().Play("shotEmpty");
		}
		if (GlobalJunk.earlyDrawBackfire)
		{
			DieNow();
			sound.PlayOneShot(fastShotSFX);
			if (Cappy.cappy)
			{
				Cappy.cappy.RecordAudioClip(fastShotSFX.name, sound.transform.position);
			}
		}
	}

	/// <summary>
	/// Fires only when facing a node and the foot-shot wait is over. In full-reload mode, a gun
	/// being reloaded (gunEmpty with bulletCount above 0) just clicks.
	/// </summary>
	void ShootNow(bool fast)
	{
		if (facingMapNode != null)
		{
			if (shotFoot && shotFootWait > 0f)
				return;
			if (shotFoot)
				shotFootWait = shotFootDelay;

			if (bulletCount > 0)
				if (gunEmpty == false || GlobalJunk.requireFullReload == false)
				{
					animObj.GetComponent<Animation>().Play("shot");
					GameObject b = Instantiate(bulletPrefab);
					// The bullet receives the start and target nodes, the direction, the speed
					// choice and this player as owner.
					b.GetComponent<Bullet>().Shoot(currentMapNode, facingMapNode, lookDir, false, fast, this);
					shellsToEmpty++;

					if (GlobalJunk.maxBullets != -1)
					{
						bulletCount--;
						if (bulletCount <= 0)
						{
							gunEmpty = true;
							bulletCount = 0;
						}
					}


					if (fast)
						sound.PlayOneShot(fastShotSFX);
					if (fast && Cappy.cappy)
					{
						Cappy.cappy.RecordAudioClip(fastShotSFX.name, sound.transform.position);
					}
					if (fast == false)
						sound.PlayOneShot(slowShotSFX);
					if (fast == false && Cappy.cappy)
					{
						Cappy.cappy.RecordAudioClip(slowShotSFX.name, sound.transform.position);
					}
					return;
				}

			sound.PlayOneShot(triggerClickSFX);
			if (Cappy.cappy)
			{
				Cappy.cappy.RecordAudioClip(triggerClickSFX.name, sound.transform.position);
			}
			animObj.GetComponent<Animation>().Play("shotEmpty");
		}
	}

	/// <summary>
	/// The head bone copies headaimer here, after animation has posed it for the frame.
	/// </summary>
	void LateUpdate()
	{
		if (dead)
			return;
		if (winner)
			return;
		headBone.transform.rotation = headaimer.rotation;
	}

	//bot stuff

	public Player[] otherPlayers;

	bool movePressed = false;
	bool reloadPressed = false;
	bool shootfastPressed = false;
	bool shootslowPressed = false;
	/// <summary>
	/// Counts up while the gun is holstered and down during the action.
	/// </summary>
	float aiCounter = 0;

	bool gunEmpty;
	int bulletCount;

	bool shotFoot;
	float shotFootWait;
	/// <summary>
	/// Cooldown in seconds after any action once the foot is shot.
	/// </summary>
	const float shotFootDelay = 0.5f;
	public BloodSquirter shotFootBloodSquirt;

	public Renderer[] characterMeshRenderers;
	public DramaticCam[] dramaticCams;

	public GameObject bulletShellPrefab;
	bool bulletsEmptied;
	public Transform gunTransform;
	bool quickstepAB = false;
}
