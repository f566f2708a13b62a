/*
 * Sets up a map's look at runtime: Init hides each node's marker, places a randomly rotated dirt
 * patch on it, and lays one dirt strip along each connection between nodes.
 */
using UnityEngine;

public class Map : MonoBehaviour {
	public bool allowInAttractMode;
	public MapStartingPositions[] startingPositions;

	public GameObject dirtNodePrefab;
	public GameObject dirtPathPrefab;

	public MapNode[] nodes;

	// Use this for initialization
	public void Init() {
		for (int i=0; i<nodes.Length; i++) {
			// prepare nodes

			// remove mesh renderer
			nodes[i].GetComponent<Renderer>().enabled = false;

			// reset node scale
			nodes[i].transform.localScale = Vector3.one;

			// add dirt node
			GameObject dirtnodeobj = Instantiate(dirtNodePrefab);
			// Parented to the node with a tiny upward offset so the patch sits just above the
			// node's surface.
			dirtnodeobj.transform.parent = nodes[i].transform;
			dirtnodeobj.transform.localPosition = Vector3.zero + (Vector3.up * 0.005f);
			dirtnodeobj.transform.localEulerAngles = new Vector3(0,Random.Range(-180f,180f),0);

			for (int j=0; j<nodes[i].connectedNodes.Length; j++) {
				// add dirt path from node[i] to connectedNode[j]
				if (!nodes[i].connectedNodes[j].initialised) {
					GameObject dirtpathobj = Instantiate(dirtPathPrefab);
					dirtpathobj.transform.parent = transform;
					Vector3 nodeToNodeVector = nodes[i].connectedNodes[j].transform.position - nodes[i].transform.position;
					// The strip is centred between the two nodes, with a small random height
					// jitter so overlapping strips sit at slightly different heights.
					dirtpathobj.transform.position = nodes[i].transform.position + (nodeToNodeVector * 0.5f) + (Vector3.up * (0.0025f + Random.Range(0.0005f, -0.0005f)));
					dirtpathobj.transform.localScale = new Vector3(0.1f,0.1f,nodeToNodeVector.magnitude * 0.1f);
					dirtpathobj.transform.LookAt(dirtpathobj.transform.position + nodeToNodeVector);

					// Length 4 gives z scale 0.4, and the texture tiles 4 times along the strip.
					dirtpathobj.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1,nodeToNodeVector.magnitude);
					
				}
			}
			nodes[i].initialised = true;
			
		}
	}
}
