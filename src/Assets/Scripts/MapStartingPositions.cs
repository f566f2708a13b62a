/*
 * Lists map nodes used as one set of starting points.
 */
using UnityEngine;

public class MapStartingPositions : MonoBehaviour {

	public MapNode[] startPoints;

}
