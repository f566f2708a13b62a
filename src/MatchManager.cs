/*
 * Runs one round of a multiplayer shootout scene. Start picks a map that has a start layout for
 * the current player count, destroys the other maps, and spawns and places one Player per slot.
 * Update then moves through the phases each frame: a bell countdown or an all-guns-ready check
 * switches action on, and alive players are counted. Once at most one player is left and every
 * tracked bullet is gone, survivors are scored once, results panels move to the screen corners,
 * and START loads the next round or the menu. Settings and win counts are read from and written to
 * static GlobalJunk members, and each spawned player gets a match reference back to this manager.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class MatchManager : MonoBehaviour
{
	/// <summary>
	/// Becomes true when the shooting phase starts. Before that, Update runs the countdown or waits
	/// until every player's gun is ready.
	/// </summary>
	public bool action = false;
	private int playercount = 2;
	[HideInInspector] public Player[] players;
	public GameObject playerPrefab;
	public Material[] playerMats;
	public GamepadSlot[] gamepadslots;
	
	public GameObject resultsScreen;
	public TextMeshPro[] scoreTexts;
	private AudioSource music;
	public AudioClip churchBell;
	public Map[] maps;
	private int mapIndex;

	private float scoreDisplayWait = 1.5f;
	
	public SpriteRenderer helpScreenSprite;
	public Renderer[] helpScreenButtons;
	public Renderer[] helpScreenText;
	/// <summary>
	/// Clamped to [-0.1, 1] and grows or shrinks at 3 per second. The sprite is shown only above 0,
	/// so starting from -0.1 it appears after about 0.033 s.
	/// </summary>
	private float helpScreenScale = -0.1f;
	public bool helpScreen = false;
	
	public SpriteRenderer pauseScreenSprite;
	public Renderer[] pauseScreenText;
	/// <summary>
	/// Same clamp as the help scale, but it grows at 3 per second while paused and shrinks at 5 per
	/// second otherwise.
	/// </summary>
	private float pauseScreenScale = -0.1f;
	public bool paused = false;

	/// <summary>
	/// Seconds that B or the Reload key has been held while paused. Passing 0.7 loads MenuScene.
	/// </summary>
	private float reloadHeldTime = 0;

	public Transform cam;
	public Transform camLow;
	public Transform camMed;

	public TextMeshPro helpText;

	public Transform p1Results;
	public Transform p2Results;
	public Transform p3Results;
	public Transform p4Results;
	Vector3[] resultsStartingPositions;

	public Collider screenCollider;

	public Camera hudcam;

	/// <summary>
	/// Bullets in flight. Destroyed entries are pruned where the list is read, and round-end
	/// scoring waits until the list is empty.
	/// </summary>
	public List<Bullet> bullets = new List<Bullet>();

	/// <summary>
	/// Together with nextDing = 2, this drives the on-screen count 3, 2, 1 described in Update.
	/// </summary>
	private float countdownTime = 3f;

	public SpriteRenderer[] p1CrossoutLines;
	public SpriteRenderer[] p2CrossoutLines;
	public SpriteRenderer[] p3CrossoutLines;
	public SpriteRenderer[] p4CrossoutLines;

	public TextMeshPro roundResultsText;
	public Renderer startButtonImgRenderer;

	public AudioClip hitSlowBullet;
	public AudioClip breakSlowBullet;

	public SpriteRenderer[] resultsBGSprites;
	public TextMeshPro[] resultsNameTexts;
	public Color[] resultsBGColors;

	int GetRandomMap()
	{

		int m = 0;
		bool valid = false;
		int tries = 100;
		while (!valid)
		{
			bool suitable = true;

			m = Random.Range(0, maps.Length);
			bool canDo = false;
			for (int s = 0; s < maps[m].startingPositions.Length; s++)
			{
				if (GlobalJunk.playercount == maps[m].startingPositions[s].startPoints.Length)
				{
					canDo = true;
				}
			}
			if (!canDo)
			{
				suitable = false;
			}

			if (!maps[m].allowInAttractMode && GlobalJunk.attractMode)
			{
				suitable = false;
			}

			tries--;
			if (tries < 0)
			{
				valid = true;
				Debug.Log("RANDOM MAP SELECTION BROKE");
			}
			if (suitable)
			{
				valid = true;
			}

		}
		return m;
	}
	/// <summary>
	/// Collects every map that has a start layout with exactly GlobalJunk.playercount start points
	/// and is enabled in GlobalJunk.mapsEnabled, then returns one at random. If the enabled filter
	/// leaves nothing, it rebuilds the list ignoring mapsEnabled, so any map that fits the player
	/// count can still be chosen.
	/// </summary>
	int GetRandomMapNew()
	{
		List<int> possibilites = new List<int>();
		for (int m = 0; m < maps.Length; m++)
		{
			bool canDo = false;
			for (int s = 0; s < maps[m].startingPositions.Length; s++)
			{
				if (GlobalJunk.playercount == maps[m].startingPositions[s].startPoints.Length)
				{
					canDo = true;
				}
			}
			if (canDo && GlobalJunk.mapsEnabled[m])
			{
				possibilites.Add(m);
			}
		}

		if (possibilites.Count == 0) // no enabled maps (all off)
		{
			for (int m = 0; m < maps.Length; m++)
			{
				bool canDo = false;
				for (int s = 0; s < maps[m].startingPositions.Length; s++)
				{
					if (GlobalJunk.playercount == maps[m].startingPositions[s].startPoints.Length)
					{
						canDo = true;
					}
				}
				if (canDo)
				{
					possibilites.Add(m);
				}
			}
		}

		return (possibilites[Random.Range(0, possibilites.Count)]);
	}
	/// <summary>
	/// Steps forward from GlobalJunk.lastMap, wrapping to 0 past the end, and returns the first
	/// enabled map that fits the player count. For example, with 5 maps and lastMap 3 it checks 4,
	/// 0, 1, 2, 3. After 20 steps with no match it falls back to GetRandomMapNew.
	/// </summary>
	int GetNextMap()
	{
		int m = GlobalJunk.lastMap;

		int tries = 0;
		while (tries < 20)
		{
			tries++;
			m++;
			if (m >= maps.Length)
			{
				m = 0;
			}
			bool canDo = false;
			for (int s = 0; s < maps[m].startingPositions.Length; s++)
			{
				if (GlobalJunk.playercount == maps[m].startingPositions[s].startPoints.Length)
				{
					canDo = true;
				}
			}
			if (canDo && GlobalJunk.mapsEnabled[m])
			{
				return (m);
			}
		}
		return(GetRandomMapNew());
	}

	/// <summary>
	/// Plays breakSlowBullet when slowVsSlow is true and hitSlowBullet otherwise, on this object's
	/// AudioSource. When Cappy.cappy exists, it also passes the clip name and this position to its
	/// RecordAudioClip.
	/// </summary>
	public void PlayBulletCollision(bool slowVsSlow)
	{
		if (slowVsSlow)
		{
			GetComponent<AudioSource>().PlayOneShot(breakSlowBullet);
			if (Cappy.cappy)
			{
				Cappy.cappy.RecordAudioClip(breakSlowBullet.name, transform.position);
			}
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot(hitSlowBullet);
			if (Cappy.cappy)
			{
				Cappy.cappy.RecordAudioClip(hitSlowBullet.name, transform.position);
			}
		}
	}


	// Use this for initialization
	void Start()
	{
		// Hides UI that only appears later: the countdown, the attract prompt (unless attract mode
		// is on outside trailer builds), the start button image and the round results text.
		countdownTexts[0].gameObject.SetActive(false);

		if (!GlobalJunk.attractMode || GlobalBuildStuff.trailerVersion)
		{
			attractModeText.renderer.enabled = false;
		}

		if (GlobalBuildStuff.exhibitionMode)
		{
			GlobalJunk.currentMenu = "pressstart";
		}

		startButtonImgRenderer.enabled = false;
		cam.GetComponent<NoiseEffect>().enabled = GlobalJunk.grainEffect;

		roundResultsText.renderer.enabled = false;

		// Saves each results panel's layout position, then shifts each one 100 units diagonally
		// toward its own corner: p1 up-left, p2 up-right, p3 down-left, p4 down-right. At round
		// end they are placed onto the screen corners by raycast.
		resultsStartingPositions = new Vector3[4];
		resultsStartingPositions[0] = p1Results.localPosition;
		resultsStartingPositions[1] = p2Results.localPosition;
		resultsStartingPositions[2] = p3Results.localPosition;
		resultsStartingPositions[3] = p4Results.localPosition;

		p1Results.localPosition += new Vector3(-100f, 100f, 0f);
		p2Results.localPosition += new Vector3(100f, 100f, 0f);
		p3Results.localPosition += new Vector3(-100f, -100f, 0f);
		p4Results.localPosition += new Vector3(100f, -100f, 0f);

		GlobalJunk.match = this;

		// The help screen opens only on the first round, unless hideHelpText is set. Clearing
		// firstRound keeps later scene loads from reopening it.
		if (!GlobalJunk.hideHelpText && GlobalJunk.firstRound)
		{
			helpScreen = true;
		}
		GlobalJunk.firstRound = false;

		music = GlobalJunk.music;

		playercount = GlobalJunk.playercount;

		// Picks a map by the configured order. A valid mapType that has a layout for this player
		// count overrides that choice. Writing lastMap lets GetNextMap continue from here next
		// round.
		if (GlobalJunk.randomMapOrder)
		{
			mapIndex = GetRandomMapNew();
		}
		else
		{
			mapIndex = GetNextMap();
		}
		if (GlobalJunk.mapType >= 0 && GlobalJunk.mapType < maps.Length && System.Array.Exists(maps[GlobalJunk.mapType].startingPositions, s => s.startPoints.Length == playercount))
		{
			mapIndex = GlobalJunk.mapType;
		}
		GlobalJunk.lastMap = mapIndex;

		if (!GlobalBuildStuff.trailerVersion)
		{
			GetComponent<AudioSource>().PlayOneShot(churchBell);
		}

		if (Cappy.cappy)
		{
			Cappy.cappy.RecordAudioClip(churchBell.name, transform.position);
		}

		// Destroys every other map so only the chosen map's objects stay in the scene, then
		// initialises the chosen one.
		for (int m = 0; m < maps.Length; m++)
		{
			if (m != mapIndex)
			{
				Destroy(maps[m].gameObject);
			}
		}

		maps[mapIndex].Init();

		int startingIndex = -1;

		// Finds a start layout with exactly playercount start points. If several match, the last
		// one wins.
		for (int s = 0; s < maps[mapIndex].startingPositions.Length; s++)
		{
			if (maps[mapIndex].startingPositions[s].startPoints.Length == playercount)
			{
				startingIndex = s;
			}
		}

		if (startingIndex == -1)
		{
			Debug.Log("CRAP - Map '" + maps[mapIndex].gameObject.name + "' has no starting layout for " + playercount + " players!");
		}

		players = new Player[playercount];

		// Spawns each player and copies its position, rotation and facing from start point p of
		// the chosen layout. That start point also becomes the player's current map node.
		for (int p = 0; p < playercount; p++)
		{
			GameObject pGo = GameObject.Instantiate(playerPrefab);
			players[p] = pGo.GetComponent<Player>();
			players[p].transform.position = maps[mapIndex].startingPositions[startingIndex].startPoints[p].transform.position;
			players[p].lookDir = maps[mapIndex].startingPositions[startingIndex].startPoints[p].transform.forward;
			players[p].transform.rotation = maps[mapIndex].startingPositions[startingIndex].startPoints[p].transform.rotation;
			players[p].currentMapNode = maps[mapIndex].startingPositions[startingIndex].startPoints[p];
			players[p].match = this;

			// With a custom setup, gamepad and character come from GlobalJunk per player. The
			// results name colour is the background colour plus 0.5 per channel, so (0.2, 0.1,
			// 0.4) becomes (0.7, 0.6, 0.9).
			if (!GlobalJunk.useDefaultPlayerSetup)
			{
				players[p].gamepad = GlobalJunk.playerGamepadSlots[p];

				// Picks this character's mesh renderer by its index and disables all the others,
				// so only one model shows.
				players[p].playerMeshRenderer = players[p].characterMeshRenderers[GlobalJunk.playerCharacters[p]];

				for (int m = 0; m < players[p].characterMeshRenderers.Length; m++)
				{
					if (players[p].characterMeshRenderers[m] != players[p].playerMeshRenderer)
					{
						players[p].characterMeshRenderers[m].enabled = false;
					}
				}
				players[p].scarfRenderer.enabled = players[p].characterMeshRenderers[6].enabled;
				players[p].characterIndex = GlobalJunk.playerCharacters[p];

				resultsBGSprites[p].color = resultsBGColors[GlobalJunk.playerCharacters[p]];
				resultsNameTexts[p].text = GlobalJunk.GetName(GlobalJunk.playerCharacters[p]);
				resultsNameTexts[p].color = new Color(resultsBGColors[GlobalJunk.playerCharacters[p]].r + 0.5f, resultsBGColors[GlobalJunk.playerCharacters[p]].g + 0.5f, resultsBGColors[GlobalJunk.playerCharacters[p]].b + 0.5f, 1f);
			}
			else
			{
				// With the default setup, the player index alone picks the gamepad slot, material
				// and panel colour, and the name reads "Player n".
				players[p].gamepad = gamepadslots[p];
				players[p].playerMeshRenderer.material = playerMats[p];
				resultsBGSprites[p].color = resultsBGColors[p];
				resultsNameTexts[p].text = "Player " + (p + 1);
			}

		}

		// If every player's gamepad value is 0, the help screen is switched off even on the first
		// round.
		bool everyoneDefault = true;
		for (int p = 0; p < players.Length; p++)
		{
			if (players[p].gamepad != 0)
			{
				everyoneDefault = false;
			}
		}
		if (everyoneDefault)
		{
			helpScreen = false;
		}

	}

	/// <summary>
	/// First removes destroyed entries, since Unity's == null is true for destroyed objects. It
	/// steps b back after each RemoveAt so the element that shifts into that index is still
	/// checked. Then it returns true if any bullet runs between the two nodes in either direction.
	/// </summary>
	public bool BulletObstructing(MapNode nodeA, MapNode nodeB) // Is there a bullet running across these node's edge
	{
		for (int b = 0; b < bullets.Count; b++)
		{
			if (bullets[b] == null)
			{
				bullets.RemoveAt(b);
				b--;
			}
		}
		for (int b = 0; b < bullets.Count; b++)
		{
			if (bullets[b].toNode == nodeA && bullets[b].fromNode == nodeB)
			{
				return (true);
			}
			if (bullets[b].toNode == nodeB && bullets[b].fromNode == nodeA)
			{
				return (true);
			}
		}
		return (false);
	}

	/// <summary>
	/// Update calls ScoreNow every frame after the round ends with no bullets left. This flag makes
	/// each surviving player's winCount, indexed by player, rise by exactly one per round.
	/// </summary>
	bool scoredThisRound = false;
	void ScoreNow()
	{
		if (scoredThisRound)
		{
			return;
		}
		scoredThisRound = true;
		for (int t = 0; t < players.Length; t++)
		{
			if (!players[t].dead)
			{
				GlobalJunk.winCount[t] += 1;
			}
		}
	}

	private bool disablePause = false;
	public int totalAlive;
	// Update is called once per frame
	void Update()
	{
		// The countdown runs only before action, with the help screen closed and the game not
		// paused.
		if (!helpScreen && GlobalJunk.countdownToDraw && !paused && !action)
		{
			countdownTexts[0].gameObject.SetActive(true);
			for (int t = 0; t < countdownTexts.Length; t++)
			{
				// The text shows nextDing + 1 rounded. It reads 3 at first, then 2 and 1 as
				// countdownTime passes below 2 and below 1.
				countdownTexts[t].text = (Mathf.RoundToInt(nextDing + 1f)).ToString();
			}

			countdownScale -= Time.deltaTime * 0.5f;

			countdownTexts[0].transform.localScale = Vector3.one * countdownScale;


			for (int p = 0; p < players.Length; p++)
			{
				players[p].gunReady = true;
			}
			countdownTime -= Time.deltaTime;
			// Each time countdownTime drops below nextDing, the target drops by one, the text pops
			// back to scale 1.5 and the bell rings. With the bell in Start, that gives rings at 3
			// and below 2, 1 and 0.
			if (countdownTime < nextDing)
			{
				nextDing -= 1;
				countdownScale = 1.5f;
				if (!GlobalBuildStuff.trailerVersion)
				{
					GetComponent<AudioSource>().PlayOneShot(churchBell);
				}

				if (Cappy.cappy)
				{
					Cappy.cappy.RecordAudioClip(churchBell.name, transform.position);
				}
			}

			// At zero, action begins and the countdown text is cleared and hidden.
			if (countdownTime <= 0f)
			{
				action = true;
				for (int t = 0; t < countdownTexts.Length; t++)
				{
					countdownTexts[t].text = "";
				}
				countdownTexts[0].gameObject.SetActive(false);
			}

		}

		if (helpScreen)
		{
			helpScreenScale += Time.deltaTime * 3f;
			if (helpScreenScale > 1f)
			{
				helpScreenScale = 1f;
			}
		}
		else
		{
			helpScreenScale -= Time.deltaTime * 3f;
			if (helpScreenScale < -0.1f)
			{
				helpScreenScale = -0.1f;
			}
		}

		if (helpScreenScale > 0f)
		{
			helpScreenSprite.enabled = true;
			helpScreenSprite.transform.localScale = Vector3.one * helpScreenScale;
		}
		else
		{
			helpScreenSprite.enabled = false;
		}
		// Trailer builds never show the help sprite. The buttons and text below copy its
		// visibility, so they hide too.
		if (GlobalBuildStuff.trailerVersion)
		{
			helpScreenSprite.enabled = false;
		}
		for (int b = 0; b < helpScreenButtons.Length; b++)
		{
			helpScreenButtons[b].enabled = helpScreenSprite.enabled;
		}
		for (int t = 0; t < helpScreenText.Length; t++)
		{
			helpScreenText[t].enabled = helpScreenSprite.enabled;
		}

		if (paused)
		{
			if (Ginput.GetButton(GamepadButton.B) || Kinput.GetKey("Reload"))
			{
				reloadHeldTime += Time.deltaTime;
				if (reloadHeldTime > 0.7f)
				{
					Application.LoadLevel("MenuScene");
				}
			}
			else
			{
				reloadHeldTime = 0f;
			}
			pauseScreenScale += Time.deltaTime * 3f;
			if (pauseScreenScale > 1f)
			{
				pauseScreenScale = 1f;
			}
		}
		else
		{
			reloadHeldTime = 0f;
			pauseScreenScale -= Time.deltaTime * 5f;
			if (pauseScreenScale < -0.1f)
			{
				pauseScreenScale = -0.1f;
			}
		}
		if (pauseScreenScale > 0f)
		{
			pauseScreenSprite.enabled = true;
			pauseScreenSprite.transform.localScale = Vector3.one * pauseScreenScale;
		}
		else
		{
			pauseScreenSprite.enabled = false;
		}

		for (int t = 0; t < pauseScreenText.Length; t++)
		{
			pauseScreenText[t].enabled = pauseScreenSprite.enabled;
		}

		// Escape returns to the menu in any phase, even outside the pause screen.
		if (Input.GetKeyDown("escape"))
		{
			Application.LoadLevel("MenuScene");
		}

		if (!action)
		{
			bool allReady = true;
			for (int p = 0; p < players.Length; p++)
			{
				if (!players[p].gunReady)
				{
					allReady = false;
				}
			}
			// Without a countdown, action starts as soon as every player's gun is ready.
			if (allReady)
			{
				if (!GlobalJunk.countdownToDraw)
				{
					action = true;
				}
			}

			// When earlyDrawBackfire is on and one or no players remain alive before action,
			// action is forced on. The results delay grows to 3 s and the survivor's gun is
			// readied, which sends Update straight into the round-end branch.
			if (GlobalJunk.earlyDrawBackfire)
			{


				int undeadPlayers = 0;
				for (int p = 0; p < players.Length; p++)
				{
					if (!players[p].dead)
					{
						undeadPlayers++;
					}
				}
				if (undeadPlayers <= 1)
				{
					action = true;
					scoreDisplayWait = 3f;
					for (int p = 0; p < players.Length; p++)
					{
						if (!players[p].dead)
						{
							players[p].gunReady = true;
						}
					}
				}
			}
		}
		// totalAlive stays 0 before action, which keeps the music at its higher level.
		totalAlive = 0;
		if (action)
		{
			for (int p = 0; p < players.Length; p++)
			{
				if (!players[p].dead)
				{
					totalAlive++;
				}
			}
		}

		if (Ginput.GetButtonDown(GamepadButton.START) || Kinput.GetKeyDown("Start") || (GlobalBuildStuff.isOuya && Ginput.GetButtonDown(GamepadButton.HOME)))
		{
			// Pausing is blocked during the help screen, after the round has ended (disablePause)
			// and in attract mode.
			if (!helpScreen && !disablePause && !GlobalJunk.attractMode)
			{
				paused = !paused;
			}
		}

		// The music eases toward 0.1 during a fight with more than one player alive and back
		// toward 0.6 otherwise. Each frame closes about 6·dt of the gap, roughly 10% at 60 fps.
		if (totalAlive > 1 && action && GlobalJunk.dimMusic)
		{
			music.volume = Mathf.Lerp(music.volume, 0.1f, Time.deltaTime * 6f);
		}
		else
		{
			music.volume = Mathf.Lerp(music.volume, 0.6f, Time.deltaTime * 3f);
		}

		if (!action)
		{
			helpText.text = "";
			if (GlobalJunk.hideHelpText)
			{
				helpText.text = "";
			}
		}
		else if (totalAlive > 1)
		{
			if (GlobalJunk.maxBullets == -1)
			{
				helpText.text = "";
			}
			else
			{
				helpText.text = "";
			}
			if (GlobalJunk.hideHelpText)
			{
				helpText.text = "";
			}
		}
		else
		{
			// Round-over branch: action is on and at most one player is alive. wonMatch is true if
			// any winCount has reached targetScore, and bullets still flying reset it.
			bool wonMatch = false;
			for (int t = 0; t < GlobalJunk.winCount.Length; t++)
			{
				if (GlobalJunk.winCount[t] >= GlobalJunk.targetScore)
				{
					wonMatch = true;
				}
			}

			for (int b = 0; b < bullets.Count; b++)
			{
				if (bullets[b] == null)
				{
					bullets.RemoveAt(b);
					b--;
				}
			}

			if (bullets.Count > 0)
			{
				wonMatch = false;
			}

			

			// scoreDisplayWait counts from round end (1.5 s, or 3 s after a backfire). Scoring
			// happens as soon as no bullets remain, and results appear once the wait has run out.
			scoreDisplayWait -= Time.deltaTime;
			if (bullets.Count == 0)
			{
				disablePause = true;
				ScoreNow();
			
				if (scoreDisplayWait < 0f)
				{
					hudcam.enabled = true;
					if (!GlobalJunk.attractMode && !GlobalBuildStuff.trailerVersion)
					{
						roundResultsText.renderer.enabled = true;
						if (wonMatch)
						{
							roundResultsText.text = (Polyglot.GetString("M_GAMEOVER"));
						}
						else
						{
							roundResultsText.text = (Polyglot.GetString("M_ROUNDRESULTS"));
						}
					}
					

					// Each slot shows "wins / target". Slots at or beyond playercount show "~".
					for (int t = 0; t < scoreTexts.Length; t++)
					{
						scoreTexts[t].text = GlobalJunk.winCount[t].ToString() + " / " + GlobalJunk.targetScore.ToString();
						if (GlobalJunk.playercount <= t)
						{
							scoreTexts[t].text = "~";
						}
					}

					// Each panel moves to where a ray from a hudcam viewport corner hits
					// screenCollider within 99 units, keeping its own z. p1 goes top-left, p2
					// top-right, p3 bottom-left and p4 bottom-right.
					if (!GlobalJunk.attractMode && !GlobalBuildStuff.trailerVersion)
					{
						if (GlobalJunk.playercount >= 1)
						{
							Ray r1 = hudcam.ViewportPointToRay(new Vector3(0f, 1f, 0f));
							RaycastHit hit1 = new RaycastHit();
							if (screenCollider.Raycast(r1, out hit1, 99f))
							{
								p1Results.position = new Vector3(hit1.point.x, hit1.point.y, p1Results.position.z);
							}
						}
						if (GlobalJunk.playercount >= 2)
						{
							Ray r2 = hudcam.ViewportPointToRay(new Vector3(1f, 1f, 0f));
							RaycastHit hit2 = new RaycastHit();
							if (screenCollider.Raycast(r2, out hit2, 99f))
							{
								p2Results.position = new Vector3(hit2.point.x, hit2.point.y, p2Results.position.z);
							}
						}
						if (GlobalJunk.playercount >= 3)
						{
							Ray r3 = hudcam.ViewportPointToRay(new Vector3(0f, 0f, 0f));
							RaycastHit hit3 = new RaycastHit();
							if (screenCollider.Raycast(r3, out hit3, 99f))
							{
								p3Results.position = new Vector3(hit3.point.x, hit3.point.y, p3Results.position.z);
							}
						}
						if (GlobalJunk.playercount >= 4)
						{
							Ray r4 = hudcam.ViewportPointToRay(new Vector3(1f, 0f, 0f));
							RaycastHit hit4 = new RaycastHit();
							if (screenCollider.Raycast(r4, out hit4, 99f))
							{
								p4Results.position = new Vector3(hit4.point.x, hit4.point.y, p4Results.position.z);
							}
						}
					}

					

					// Survivors lose their crossout lines and are flagged as winners.
					// ActivateDramaticCam acts only on its first call, so the lowest-index
					// survivor gets the camera.
					if (players.Length >= 1 && !players[0].dead)
					{
						for (int i = 0; i < p1CrossoutLines.Length; i++)
						{
							p1CrossoutLines[i].enabled = false;
						}
						players[0].winner = true;
						ActivateDramaticCam(0);
					}
					
					if (players.Length >= 2 && !players[1].dead)
					{
						for (int i = 0; i < p2CrossoutLines.Length; i++)
						{
							p2CrossoutLines[i].enabled = false;
						}
						players[1].winner = true;
						ActivateDramaticCam(1);
					}
					if (players.Length >= 3 && !players[2].dead)
					{
						for (int i = 0; i < p3CrossoutLines.Length; i++)
						{
							p3CrossoutLines[i].enabled = false;
						}
						players[2].winner = true;
						ActivateDramaticCam(2);
					}
					if (players.Length >= 4 && !players[3].dead)
					{
						for (int i = 0; i < p4CrossoutLines.Length; i++)
						{
							p4CrossoutLines[i].enabled = false;
						}
						players[3].winner = true;
						ActivateDramaticCam(3);
					}

					// In attract mode, a round that ends with no survivor returns to the menu.
					if (GlobalJunk.attractMode)
					{
						bool allDead = true;
						for (int p = 0; p < players.Length; p++)
						{
							if (!players[p].dead)
							{
								allDead = false;
							}
						}
						if (allDead)
						{
							GlobalJunk.attractMode = false;
							Application.LoadLevel("MenuScene");
						}
					}

					// Dead players' panels shrink smoothly toward scale 0.7.
					if (players.Length >= 1 && players[0].dead)
					{
						p1Results.localScale = Vector3.Lerp(p1Results.localScale, Vector3.one * 0.7f, Time.deltaTime);
					}
					if (players.Length >= 2 && players[1].dead)
					{
						p2Results.localScale = Vector3.Lerp(p2Results.localScale, Vector3.one * 0.7f, Time.deltaTime);
					}
					if (players.Length >= 3 && players[2].dead)
					{
						p3Results.localScale = Vector3.Lerp(p3Results.localScale, Vector3.one * 0.7f, Time.deltaTime);
					}
					if (players.Length >= 4 && players[3].dead)
					{
						p4Results.localScale = Vector3.Lerp(p4Results.localScale, Vector3.one * 0.7f, Time.deltaTime);
					}


					if (!GlobalBuildStuff.trailerVersion)
					{
						if (!wonMatch)
						{
							helpText.text = Polyglot.GetString("M_NEXTROUND");
						}
						else
						{
							helpText.text = Polyglot.GetString("M_QUITTOMENU");
						}
						startButtonImgRenderer.enabled = true;
					}

					// After the results, START loads "asdf" if the match isn't won and MenuScene
					// if it is. It does nothing in attract mode.
					if (Ginput.GetButtonDown(GamepadButton.START) || Kinput.GetKeyDown("Start") || (GlobalBuildStuff.isOuya && Ginput.GetButtonDown(GamepadButton.HOME)))
					{
						if (!GlobalJunk.attractMode)
						{
							if (!wonMatch)
							{
								Application.LoadLevel("asdf");
							}
							else
							{
								Application.LoadLevel("MenuScene");
							}
						}
					}

				}
			}


		}


		// Once a dramatic camera is active, this positioning stops. Otherwise the camera targets
		// camLow before action and camMed after it.
		if (!dramaticCam)
		{
			// Screens narrower than 1.77 pull the camera back along its view. For 4:3, (1.77 −
			// 1.333) × 5 ≈ 2.18 units, while 16:9 gives no offset.
			float wideScreenness = (float)Screen.width / Screen.height;
			float wideScreenOffset = 0f;
			wideScreenness -= 1.77f;
			wideScreenness *= -1f;
			if (wideScreenness > 0f)
			{
				wideScreenOffset = wideScreenness * 5f;
			}
	
	
			Vector3 oldCamPosition = cam.position;
			Quaternion oldCamRotation = cam.rotation;
	
			cam.position = camLow.position;
			cam.rotation = camLow.rotation;
	
			if (action)
			{
				cam.position = camMed.position;
				cam.rotation = camMed.rotation;
			}
	
			cam.position -= cam.forward * wideScreenOffset;
	
			// The target pose is computed on cam itself, then blended from the saved pose, so it
			// moves about 10·dt of the way each frame.
			cam.position = Vector3.Lerp(oldCamPosition, cam.position, Time.deltaTime * 10f);
			cam.rotation = Quaternion.Slerp(oldCamRotation, cam.rotation, Time.deltaTime * 10f);
		}

		if (GlobalJunk.attractMode && !GlobalBuildStuff.trailerVersion)
		{
			// The timer wraps by adding 1.3 s, and the prompt shows while it is above 0.7. So it
			// is visible 0.6 s out of every 1.3 s, and 0.8 s at first from 1.5.
			attractmodeStartFlash -= Time.deltaTime;
			if (attractmodeStartFlash < 0f)
			{
				attractmodeStartFlash += 1.3f;
			}
			if (attractmodeStartFlash > 0.7f)
			{
				helpText.text = Polyglot.GetString("M_PRESS");
				startButtonImgRenderer.enabled = true;
			}
			else
			{
				helpText.text = "";
				startButtonImgRenderer.enabled = false;
			}

			if (Ginput.GetButtonDown(GamepadButton.START) || Kinput.GetKeyDown("Start") || Kinput.GetKeyDown("Move") || Ginput.GetButtonDown(GamepadButton.A) || (GlobalBuildStuff.isOuya && Ginput.GetButtonDown(GamepadButton.HOME)))
			{
				GlobalJunk.attractMode = false;
				Application.LoadLevel("MenuScene");
			}

		}
	}

	float nextDing = 2f;
	float countdownScale = 1.5f;
	float attractmodeStartFlash = 1.5f;

	/// <summary>
	/// Runs once per round because of the dramaticCam guard. It picks a random entry from the
	/// winner's dramaticCams and hands it the main Camera on cam.
	/// </summary>
	void ActivateDramaticCam(int winnerIndex)
	{
		if (dramaticCam)
		{
			return;
		}
		dramaticCam = true;
		int c = Random.Range(0, players[winnerIndex].dramaticCams.Length);

		players[winnerIndex].dramaticCams[c].ActivateNow(cam.GetComponent<Camera>());
	}
	bool dramaticCam = false;

	public TextMesh[] countdownTexts;
	public TextMeshPro attractModeText;

}
