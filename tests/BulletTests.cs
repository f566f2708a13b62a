/*
 * Each test starts in a fresh empty level with an inactive match object that holds the two
 * slow-bullet clips. It lays out MapNodes, stands Players on them and fires a Bullet toward a
 * linked node. Run then gives 200 frames and requires that no exception was logged and that every
 * bullet the match lists is gone, before the test checks who died. GlobalJunk.friendlyFireDisabled
 * is the only shared setting a test changes, and it is set back to true afterwards.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The bullet's rules, on nodes laid out here: a line, or a ring that leads a bullet back to its shooter.
public class BulletTests
{
	MatchManager match;

	/// <summary>
	/// xUnit builds a new instance for each test, so every test begins by loading this empty level.
	/// </summary>
	public BulletTests()
	{
		Engine.RegisterLevel("bullets", () => { });
		Engine.LoadLevel("bullets");
		GameObject go = new GameObject("match");
		go.SetActive(false);
		go.AddComponent<AudioSource>();
		match = go.AddComponent<MatchManager>();
		match.hitSlowBullet = new AudioClip("hit", 1f);
		match.breakSlowBullet = new AudioClip("break", 1f);
	}

	/// <summary>
	/// Links each node to its neighbours by index. On a line the two end nodes get one link each;
	/// on a ring the index wraps, so of 24 nodes, node 0 links to 23 and then to 1.
	/// </summary>
	static MapNode[] Nodes(Vector3[] points, bool ring)
	{
		MapNode[] nodes = points.Select(p => { var n = new GameObject("node").AddComponent<MapNode>(); n.transform.position = p; return n; }).ToArray();
		for (int i = 0; i < nodes.Length; i++)
		{
			var links = new[] { i - 1, i + 1 }.Where(j => ring || (j >= 0 && j < nodes.Length)).Select(j => nodes[(j + nodes.Length) % nodes.Length]);
			nodes[i].connectedNodes = links.ToArray();
		}
		return nodes;
	}

	/// <summary>
	/// Five nodes sit two units apart on x, at 0, 2, 4, 6 and 8. The only link of line[0] is
	/// line[1], and the only link of line[4] is line[3], so direction 0 fires inward from either
	/// end.
	/// </summary>
	static MapNode[] Line() => Nodes(Enumerable.Range(0, 5).Select(i => new Vector3(i * 2f, 0f, 0f)).ToArray(), false);

	Player Stand(MapNode node)
	{
		GameObject go = new GameObject("player");
		go.SetActive(false);
		Player p = go.AddComponent<Player>();
		p.match = match;
		p.currentMapNode = node;
		node.currentPlayer = p;
		p.sound = go.AddComponent<AudioSource>();
		p.animObj = new GameObject("model");
		Animation anim = p.animObj.AddComponent<Animation>();
		foreach (string clip in new[] { "die", "die2", "die3" }) anim.AddClip(new AnimationClip(clip, 1f), clip);
		p.bulletImpactAnim = new GameObject("impact").AddComponent<MeshFBF>();
		p.bulletImpactAnim.frames = new Renderer[0];
		p.bulletImpactAnim.transform.parent = new GameObject("impact parent").transform;
		return p;
	}

	/// <summary>
	/// direction indexes the shooter node's connectedNodes, and the bullet heads along the unit
	/// vector toward that node.
	/// </summary>
	void Fire(Player shooter, int direction, bool fast)
	{
		MapNode from = shooter.currentMapNode;
		MapNode to = from.connectedNodes[direction];
		new GameObject("bullet").AddComponent<Bullet>().Shoot(from, to, (to.transform.position - from.transform.position).normalized, false, fast, shooter);
	}

	void Run()
	{
		for (int i = 0; i < 200; i++) Engine.Frame();
		Assert.Empty(Engine.exceptions);
		Assert.All(match.bullets, b => Assert.True(b == null));
	}

	[Fact]
	public void ABulletRunsStraightPastEmptyNodesAndKillsTheFirstLivingPlayer()
	{
		MapNode[] line = Line();
		Player shooter = Stand(line[0]), target = Stand(line[3]), behind = Stand(line[4]);
		Fire(shooter, 0, true);
		Run();
		Assert.True(target.dead);
		Assert.False(behind.dead);
		Assert.False(shooter.dead);
	}

	[Theory]
	[InlineData(false, false, false, false)]
	[InlineData(true, false, true, false)]
	[InlineData(true, true, true, true)]
	public void BulletsThatMeet(bool leftFast, bool rightFast, bool leftDies, bool rightDies)
	{
		MapNode[] line = Line();
		Player left = Stand(line[0]), right = Stand(line[4]);
		Fire(left, 0, leftFast);
		Fire(right, 0, rightFast);
		Run();
		Assert.Equal(leftDies, left.dead);
		Assert.Equal(rightDies, right.dead);
	}

	[Theory]
	[InlineData(true, false)]
	[InlineData(false, true)]
	public void ABulletRoundARingKillsItsShooterOnlyWithFriendlyFire(bool friendlyFireDisabled, bool dies)
	{
		// 24 points sit 15 degrees apart on a circle of radius 5. Direction 1 from ring[0] leads
		// to ring[1], so the bullet reaches its shooter only after going all the way round.
		MapNode[] ring = Nodes(Enumerable.Range(0, 24).Select(i => new Vector3(Mathf.Sin(i * 15f * Mathf.Deg2Rad), 0f, (float) System.Math.Cos(i * 15f * Mathf.Deg2Rad)) * 5f).ToArray(), true);
		Player shooter = Stand(ring[0]);
		GlobalJunk.friendlyFireDisabled = friendlyFireDisabled;
		Fire(shooter, 1, true);
		Run();
		GlobalJunk.friendlyFireDisabled = true;
		Assert.Equal(dies, shooter.dead);
	}
}
