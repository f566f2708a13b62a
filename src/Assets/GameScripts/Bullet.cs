/*
 * Moves along map edges from node to node at fast or slow speed. Shoot sets the start edge, the
 * speed and the shooter, and adds the bullet to the match's bullets list. Each unpaused Update
 * then advances it, kills the first living player on a node it reaches, and ends it at a dead end
 * or in a collision with an oncoming bullet.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public MapNode fromNode;
	public MapNode toNode;
	public float fastSpeed = 12f;
	public float slowSpeed = 3f;

	Player shooter;
	bool fast;
	bool ended;
	float travelled;

	float Speed {
		get { return fast ? fastSpeed : slowSpeed; }
	}

	Vector3 Direction {
		get { return (toNode.transform.position - fromNode.transform.position).normalized; }
	}

	public void Shoot(MapNode from, MapNode to, Vector3 dir, bool unused, bool fast, Player shooter) {
		fromNode = from;
		toNode = to;
		this.fast = fast;
		this.shooter = shooter;
		transform.position = from.transform.position;
		transform.LookAt(transform.position + dir);
		shooter.match.bullets.Add(this);
	}

	void End() {
		ended = true;
		Destroy(gameObject);
	}

	void Update() {
		if (ended || shooter == null || shooter.match.paused) return;
		// Distance past a node carries onto the next edge. For example, with an edge of 2 and
		// travelled 2.5, the bullet moves on with 0.5.
		travelled += Speed * Time.deltaTime;
		float edge = Vector3.Distance(fromNode.transform.position, toNode.transform.position);
		while (travelled >= edge) {
			travelled -= edge;
			Player p = toNode.currentPlayer;
			if (p != null && !p.dead) {
				// With friendly fire disabled, reaching its own shooter still ends the bullet, but
				// nobody dies.
				if (!(GlobalJunk.friendlyFireDisabled && p == shooter)) {
					p.DieNow(fromNode.transform.position);
				}
				End();
				return;
			}
			// If no neighbour lies within the 0.9 facing threshold of the current direction, the
			// bullet ends at this node.
			int next = toNode.GetFacingNode(Direction, 0.9f);
			if (next == -1) {
				End();
				return;
			}
			fromNode = toNode;
			toNode = toNode.connectedNodes[next];
			edge = Vector3.Distance(fromNode.transform.position, toNode.transform.position);
		}
		transform.position = Vector3.Lerp(fromNode.transform.position, toNode.transform.position, travelled / edge);
		transform.LookAt(transform.position + Direction);

		foreach (Bullet other in shooter.match.bullets) {
			if (other == null || other == this || other.ended || other.shooter == null) continue;
			// Checks only bullets heading in opposing directions that are within both bullets'
			// combined step of this frame. Two slow bullets end each other. When a fast bullet
			// meets a slow one, the fast bullet ends and the slow one continues.
			if (Vector3.Dot(other.Direction, Direction) >= 0) continue;
			if (Vector3.Distance(other.transform.position, transform.position) > (Speed + other.Speed) * Time.deltaTime) continue;
			if (!fast && !other.fast) {
				shooter.match.PlayBulletCollision(true);
				other.End();
				End();
				return;
			}
			if (fast != other.fast) {
				shooter.match.PlayBulletCollision(false);
				if (fast) {
					End();
					return;
				}
				other.End();
			}
		}
	}
}
