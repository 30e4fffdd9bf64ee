/*
 * Holds a node's neighbour objects and its quadrant, which is looked up by this object's name in
 * Start. It caches every child Renderer, inactive ones included, so all of them can be hidden or
 * shown together.
 */
using UnityEngine;

public class MCSNode : MonoBehaviour {
	
	public GameObject[] nodeNeighbors;
	public Flags.NodeQuadrant myQuadrant;
	
	Renderer[] nodeRenderers;
	
	// Code ///////////////////////////////////////////////////////////////////
	
	void Awake()
	{
		nodeRenderers = gameObject.GetComponentsInChildren<Renderer>(true);
	}
	
	void Start()
	{
		myQuadrant = MCSManager.Instance.ReturnNodesQuadrant( name );
	}
	
	public void TurnOffAll()
	{
		foreach(Renderer rend in nodeRenderers)
			rend.enabled = false;
	}
	public void TurnOnAll()
	{
		foreach(Renderer rend in nodeRenderers)
			if(!rend.enabled)
				rend.enabled = true;
	}
}
