// "asdf": the match. MatchManager with its cameras and HUD, four maps and the player prefab; and "MatchSetup".
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// Each of these names becomes a 0.5 second clip on every player's Animation, registered under
	/// the same name.
	/// </summary>
	static readonly string[] characterClips = {
		"reholster", "reholsterThrow", "reholsterHattip", "reholsterLook", "die", "die2", "die3", "quickstep", "quickstepb",
		"duck", "loadBullet", "spinCylinder", "shot", "shotEmpty", "aim", "holstered" };

	/// <summary>
	/// Builds the match: the MatchManager with its two camera poses and HUD, the results corners,
	/// the clips, the player prefab, the four maps, and some scenery.
	/// </summary>
	static void MatchLevel()
	{
		Music();
		GameObject go = Make("MatchManager", null);
		go.AddComponent<AudioSource>();
		MatchManager match = go.AddComponent<MatchManager>();

		GameObject camObj = Make("Game Camera", null, 0f, 4f, -9f);
		camObj.tag = "MainCamera";
		camObj.AddComponent<Camera>();
		camObj.AddComponent<NoiseEffect>();
		camObj.AddComponent<GameCam>();
		match.cam = camObj.transform;
		match.camLow = Make("camLow", null, 0f, 4f, -9f).transform;
		match.camLow.LookAt(Vector3.zero);
		// camMed is a higher pose, aimed slightly past the origin at z 0.5.
		match.camMed = Make("camMed", null, 0f, 12f, -7f).transform;
		match.camMed.LookAt(new Vector3(0f, 0f, 0.5f));
		camObj.transform.rotation = match.camLow.rotation;

		Transform view = camObj.transform;
		match.helpText = ProLabel("", view, 0f, -1.2f);
		match.startButtonImgRenderer = Sprite("(start)", view, -1f, -1.2f);
		match.attractModeText = ProLabel("DEMO", view, 0f, 1.4f);
		match.roundResultsText = ProLabel("", view, 0f, 1.2f);
		match.countdownTexts = new[] { Label("", view, 0f, 0.5f) };
		match.helpScreenSprite = Sprite("HOW TO PLAY", view, 0f, 1f);
		match.helpScreenButtons = new Renderer[] { Sprite("(MOVE)", view, -1f, 0.5f), Sprite("(SHOOT FAST)", view, -1f, 0f), Sprite("(SHOOT SLOW)", view, -1f, -0.5f) };
		match.helpScreenText = new Renderer[] {
			Label("DRAW, THEN MOVE WHERE YOU AIM", view, 1f, 0.5f).GetComponent<Renderer>(),
			Label("FAST SHOT", view, 1f, 0f).GetComponent<Renderer>(),
			Label("SLOW SHOT: STOPS FAST ONES", view, 1f, -0.5f).GetComponent<Renderer>() };
		match.pauseScreenSprite = Sprite("PAUSED", view, 0f, 0.5f);
		match.pauseScreenText = new Renderer[] { Label("HOLD RELOAD TO QUIT", view, 0f, 0f).GetComponent<Renderer>() };
		// Enumerating a Transform visits only its direct children, so this pushes every HUD
		// element made above 3 units in front of the camera.
		foreach (Transform t in view) t.localPosition += Vector3.forward * 3f;

		// The HUD camera, the screen collider and the result corners all sit at y -500, away from
		// the play field. The HUD camera starts disabled and has depth 1, so when enabled it draws
		// after a default-depth camera.
		match.hudcam = Make("HUD Camera", null, 0f, -500f, -10f).AddComponent<Camera>();
		match.hudcam.orthographic = true;
		match.hudcam.depth = 1;
		match.hudcam.enabled = false;
		match.screenCollider = Box(Make("screen", null, 0f, -500f, 0f), 100f, 100f);
		match.resultsBGColors = new[] { new Color(0.6f, 0.2f, 0.1f), new Color(0.2f, 0.3f, 0.6f), new Color(0.3f, 0.5f, 0.2f),
			new Color(0.4f, 0.2f, 0.5f), new Color(0.5f, 0.4f, 0.1f), new Color(0.2f, 0.2f, 0.2f), new Color(0.5f, 0.5f, 0.5f) };
		match.scoreTexts = new TextMeshPro[4];
		match.resultsNameTexts = new TextMeshPro[4];
		match.resultsBGSprites = new SpriteRenderer[4];
		var corners = new Transform[4];
		var crossouts = new SpriteRenderer[4][];
		// For each player p, p % 2 picks the side and p < 2 picks the height. Even p puts text at
		// x 1.5 and the crossout at 0.5; odd p uses -1.5 and -0.5. p = 0 and 1 put the name at y
		// -0.5 and the score at -1; p = 2 and 3 use 1 and 0.5. For example, p = 3 gives name
		// (-1.5, 1), score (-1.5, 0.5), crossout (-0.5, 1).
		for (int p = 0; p < 4; p++)
		{
			corners[p] = Make("p" + (p + 1) + "Results", null, 0f, -500f, 0f).transform;
			match.resultsBGSprites[p] = Sprite("", corners[p], 0f, 0f);
			match.resultsNameTexts[p] = ProLabel("", corners[p], (p % 2 == 0 ? 1.5f : -1.5f), (p < 2 ? -0.5f : 1f));
			match.scoreTexts[p] = ProLabel("", corners[p], (p % 2 == 0 ? 1.5f : -1.5f), (p < 2 ? -1f : 0.5f));
			crossouts[p] = new[] { Sprite("(X)", corners[p], (p % 2 == 0 ? 0.5f : -0.5f), (p < 2 ? -0.5f : 1f)) };
		}
		match.p1Results = corners[0];
		match.p2Results = corners[1];
		match.p3Results = corners[2];
		match.p4Results = corners[3];
		match.p1CrossoutLines = crossouts[0];
		match.p2CrossoutLines = crossouts[1];
		match.p3CrossoutLines = crossouts[2];
		match.p4CrossoutLines = crossouts[3];

		match.churchBell = Clip("church bell");
		match.hitSlowBullet = Clip("hit slow bullet");
		match.breakSlowBullet = Clip("break slow bullet");
		// Range(1, 4) yields 1 through 4, giving four materials named "player 1" to "player 4".
		match.playerMats = Enumerable.Range(1, 4).Select(i => new Material { name = "player " + i }).ToArray();
		// Slot 0 reads the keyboard; the other three take any gamepad.
		match.gamepadslots = new[] { GamepadSlot.keyboard, GamepadSlot.any, GamepadSlot.any, GamepadSlot.any };
		match.playerPrefab = Engine.MakePrefab(PlayerPrefab());

		// Both dirt prefabs are shared by all four maps.
		GameObject dirtNode = Engine.MakePrefab(Make("+", null));
		dirtNode.AddComponent<MeshRenderer>();
		GameObject dirtPath = Engine.MakePrefab(Make("", null));
		dirtPath.AddComponent<MeshRenderer>();
		// h = 4·sin 60° ≈ 3.46, so (0, 4), (-3.46, -2) and (3.46, -2) are the corners of an
		// equilateral triangle centred on the origin. The Truel's other three points are the
		// midpoints of its sides: (-1.73, 1), (1.73, 1) and (0, -2).
		float r = 4f, h = 4f * Mathf.Sin(60f * Mathf.Deg2Rad);
		// Duel is a cross of seven nodes with starts at its two ends. Truel loops round the
		// triangle through its midpoints. Quel is a 3 by 3 square plus a centre, with starts at
		// the four corners. Grid has 25 nodes: x = (i % 5)·2 - 4 and y = 4 - (i / 5)·2, so node 0
		// is (-4, 4) and node 24 is (4, -4). Each node links right unless it is in the last column
		// and down unless it is in the last row; the -1 pairs are filtered out (i = 4 keeps only
		// (4, 9)), leaving 40 edges. Grid alone is kept out of attract mode and has 2, 3 and 4
		// player layouts.
		match.maps = new[] {
			MakeMap("Quick Duel", dirtNode, dirtPath, true,
				new[] { (-4f, 0f), (-2f, 0f), (0f, 0f), (2f, 0f), (4f, 0f), (0f, 2f), (0f, -2f) },
				new[] { (0, 1), (1, 2), (2, 3), (3, 4), (2, 5), (2, 6) },
				new[] { 0, 4 }),
			MakeMap("Quick Truel", dirtNode, dirtPath, true,
				new[] { (0f, r), (-h, -r / 2f), (h, -r / 2f), (-h / 2f, r / 4f), (h / 2f, r / 4f), (0f, -r / 2f) },
				new[] { (0, 3), (3, 1), (1, 5), (5, 2), (2, 4), (4, 0) },
				new[] { 0, 1, 2 }),
			MakeMap("Quick Quel", dirtNode, dirtPath, true,
				new[] { (-4f, 4f), (4f, 4f), (-4f, -4f), (4f, -4f), (0f, 4f), (-4f, 0f), (4f, 0f), (0f, -4f), (0f, 0f) },
				new[] { (0, 4), (4, 1), (0, 5), (5, 2), (1, 6), (6, 3), (2, 7), (7, 3), (4, 8), (5, 8), (6, 8), (7, 8) },
				new[] { 0, 1, 2, 3 }),
			MakeMap("Grid", dirtNode, dirtPath, false,
				Enumerable.Range(0, 25).Select(i => (i % 5 * 2f - 4f, 4f - i / 5 * 2f)).ToArray(),
				Enumerable.Range(0, 25).SelectMany(i => new[] { (i, i % 5 < 4 ? i + 1 : -1), (i, i < 20 ? i + 5 : -1) }).Where(e => e.Item2 != -1).ToArray(),
				new[] { 0, 24 }, new[] { 0, 4, 22 }, new[] { 0, 4, 20, 24 }),
		};

		// The tumbleweed starts at x -10. Its curve is 1 at -10 and at 10, and 0 from -6 to 6.
		TumbleWeed weed = Make("tumbleweed", null, -10f, 0.3f, 2f).AddComponent<TumbleWeed>();
		weed.match = match;
		weed.weedmesh = Make("", weed.transform).transform;
		weed.rendererr = weed.weedmesh.gameObject.AddComponent<MeshRenderer>();
		weed.distOpacityCurve = new AnimationCurve(new Keyframe(-10f, 1f), new Keyframe(-6f, 0f), new Keyframe(6f, 0f), new Keyframe(10f, 1f));
		Make("(windmill)", null, 7f, 0f, 6f).AddComponent<MeshRenderer>().gameObject.AddComponent<Rotater>().rot = new Vector3(0f, 0f, 40f);
	}

	/// <summary>
	/// Each point's second value becomes the node's z, so maps lie flat in the x–z plane. Edges are
	/// given once and linked both ways, so a repeated edge adds the neighbour twice. Each starts
	/// array becomes one MapStartingPositions named by its player count.
	/// </summary>
	static Map MakeMap(string name, GameObject dirtNode, GameObject dirtPath, bool attract, (float, float)[] points, (int, int)[] edges, params int[][] starts)
	{
		Map map = Make(name, null).AddComponent<Map>();
		map.allowInAttractMode = attract;
		map.dirtNodePrefab = dirtNode;
		map.dirtPathPrefab = dirtPath;
		map.nodes = points.Select(p => Make("node", map.transform, p.Item1, 0f, p.Item2).AddComponent<MeshRenderer>().gameObject.AddComponent<MapNode>()).ToArray();
		// Builds one neighbour list per node, indexed like map.nodes, so edge indices refer to
		// positions in points.
		var links = map.nodes.Select(n => new List<MapNode>()).ToArray();
		foreach ((int a, int b) in edges)
		{
			links[a].Add(map.nodes[b]);
			links[b].Add(map.nodes[a]);
		}
		for (int i = 0; i < map.nodes.Length; i++) map.nodes[i].connectedNodes = links[i].ToArray();
		map.startingPositions = starts.Select(s =>
		{
			MapStartingPositions layout = Make(s.Length + " players", map.transform).AddComponent<MapStartingPositions>();
			layout.startPoints = s.Select(i => map.nodes[i]).ToArray();
			// Each start node turns to face its first neighbour, so every start node needs at
			// least one edge. A node used by several layouts, such as Grid's node 0, is turned
			// again toward the same neighbour each time.
			foreach (MapNode n in layout.startPoints) n.transform.LookAt(n.connectedNodes[0].transform.position);
			return layout;
		}).ToArray();
		return map;
	}

	static GameObject PlayerPrefab()
	{
		GameObject go = Make("Player", null);
		Player player = go.AddComponent<Player>();
		player.animObj = Make("model", go.transform);
		Animation anim = player.animObj.AddComponent<Animation>();
		foreach (string clip in characterClips) anim.AddClip(new AnimationClip(clip, 0.5f), clip);
		// Makes one sprite per characterNames entry, all seven, in that order. The first (REBEL)
		// becomes the default playerMeshRenderer.
		player.characterMeshRenderers = characterNames.Select(c => (Renderer) Sprite(c.ToUpper(), player.animObj.transform, 0f, 0f)).ToArray();
		player.playerMeshRenderer = player.characterMeshRenderers[0];
		player.scarfRenderer = Sprite("(scarf)", player.animObj.transform, 0f, 0.5f);
		player.headBone = Make("head", player.animObj.transform, 0f, 1.6f);
		player.gunTransform = Make("gun", player.animObj.transform, 0.3f, 1f, 0.3f).transform;
		player.aimer = Make("aimer", go.transform).transform;
		player.headaimer = Make("headaimer", go.transform).transform;
		player.aimPointer = Make("aim pointer", go.transform).transform;
		player.aimRenderer = Make("", player.aimPointer, 0f, 0f, 1f).AddComponent<MeshRenderer>();
		Transform impact = Make("impact", go.transform, 0f, 1f).transform;
		player.bulletImpactAnim = Make("impact anim", impact).AddComponent<MeshFBF>();
		// Both impact frames start hidden.
		player.bulletImpactAnim.frames = new Renderer[] { Sprite("HIT!", player.bulletImpactAnim.transform, 0f, 0.5f, false), Sprite("HIT!", player.bulletImpactAnim.transform, 0f, 0.5f, false) };
		player.shotFootBloodSquirt = Make("blood", go.transform).AddComponent<BloodSquirter>();
		player.shotFootBloodSquirt.squirt = Sprite("(SHOT FOOT)", player.shotFootBloodSquirt.transform, 0f, 0.2f, false);
		// Makes one dramatic view on each side of the player, 2 units left and 2 units right.
		player.dramaticCams = new[] { DramaticView(go.transform, 2f), DramaticView(go.transform, -2f) };
		ShadowScript shadow = Make("", go.transform).AddComponent<MeshRenderer>().gameObject.AddComponent<ShadowScript>();
		shadow.followObj = go.transform;

		player.sound = go.AddComponent<AudioSource>();
		player.fastShotSFX = Clip("fast shot");
		player.slowShotSFX = Clip("slow shot");
		player.drawGunSFX = Clip("draw");
		player.dustStepSFX = Clip("step");
		player.triggerClickSFX = Clip("click");
		player.spinChamberSFX = Clip("spin");
		player.loadBulletSFX = Clip("load");
		player.dieSFXrebel = new[] { Clip("rebel dies") };
		player.dieSFXscoundrel = new[] { Clip("scoundrel dies") };
		player.dieSFXpatriot = new[] { Clip("patriot dies") };
		player.dieSFXwidow = new[] { Clip("widow dies") };
		player.dieSFXbaron = new[] { Clip("baron dies") };
		player.dieSFXlaw = new[] { Clip("law dies") };

		// The bullet, dust cloud and shell are built as separate root objects. Each is turned into
		// a prefab kept on the player.
		GameObject bullet = Make("bullet", null);
		bullet.AddComponent<MeshRenderer>();
		bullet.AddComponent<Bullet>();
		bullet.AddComponent<StretchShaderTest>();
		player.bulletPrefab = Engine.MakePrefab(bullet);

		DustCloudScript dust = Make("", null).AddComponent<DustCloudScript>();
		dust.cloud = dust.gameObject.AddComponent<MeshRenderer>();
		player.dustCloudPrefab = Engine.MakePrefab(dust.gameObject);

		BulletShell shell = Make("shell", null).AddComponent<BulletShell>();
		shell.shellRenderer = Sprite("(shell)", shell.transform, 0f, 0f);
		shell.cartridgeRenderer = Sprite("(bullet)", shell.transform, 0f, 0f);
		player.bulletShellPrefab = Engine.MakePrefab(shell.gameObject);
		return go;
	}

	/// <summary>
	/// Places the view 1.5 up and 2.5 forward from the player, shifted sideways by side. It is
	/// aimed at a point one unit above the player's position at build time.
	/// </summary>
	static DramaticCam DramaticView(Transform player, float side)
	{
		DramaticCam view = Make("dramatic cam", player, side, 1.5f, 2.5f).AddComponent<DramaticCam>();
		view.transform.LookAt(player.position + Vector3.up);
		return view;
	}

	/// <summary>
	/// The setup level holds only music, a tagged camera and a MatchSetup.
	/// </summary>
	static void MatchSetupLevel()
	{
		Music();
		Make("Main Camera", null, 0f, 0f, -10f).AddComponent<Camera>().gameObject.tag = "MainCamera";
		Make("MatchSetup", null).AddComponent<MatchSetup>();
	}
}
