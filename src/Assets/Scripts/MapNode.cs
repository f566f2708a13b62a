/*
 * Marks a point in a map graph with links to neighbouring nodes and picks the neighbour that lies
 * best along a given direction.
 */
using UnityEngine;

public class MapNode : MonoBehaviour {
	public MapNode[] connectedNodes;

	[HideInInspector]
	public Player currentPlayer;
	[HideInInspector]
	public bool initialised = false;


	void OnDrawGizmosSelected() {
		for (int i=0; i<connectedNodes.Length; i++) {
			Debug.DrawLine(transform.position,connectedNodes[i].transform.position);
		}
	}

	public int GetFacingNode(Vector3 dir) {
		return GetFacingNode(dir,0.3f);
	}

	/// <summary>
	/// Returns the index of the neighbour whose unit direction has the highest dot product with dir
	/// above matchDot, or -1 if none does. A neighbour at 90 degrees scores 0, below the default
	/// 0.3, and ties keep the earlier index. dir is not normalised here.
	/// </summary>
	public int GetFacingNode(Vector3 dir, float matchDot) {
		int matchIndex = -1;
		float matchness = matchDot;
		for (int i=0; i<connectedNodes.Length; i++) {
			float m = Vector3.Dot(dir,(connectedNodes[i].transform.position - transform.position).normalized);
			if (m > matchness) {
				matchness = m;
				matchIndex = i;
			}
		}
		return matchIndex;
	}
}
