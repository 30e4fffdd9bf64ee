/*
 * Groups ghost objects tagged "GhostMaze" by their GhostControl.orphan value and keeps one group
 * active at a time. Awake creates twelve empty lists, and Start fills them and then deactivates
 * every ghost. EnableGhostSet switches off the group in currentSetActive before switching on the
 * one asked for.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrphanManager : MonoBehaviour{

	//SINGLETON
	private static OrphanManager instance;
	public static OrphanManager Instance{get{ return instance;}}

	
	private List<List<GameObject>> orphanGhostPointSets;

	private Flags.Orphan currentSetActive = Flags.Orphan.None;
	
	
	void Awake ()
	{
	    if (instance == null)
        {
            instance = this;
        }
		
		// Lists are indexed by (int)Flags.Orphan, so the twelve slots cover values 0 to 11; a
		// ghost with a higher value is only logged in Start.
		orphanGhostPointSets = new List<List<GameObject>>();
		
		orphanGhostPointSets.Add(new List<GameObject>());
		orphanGhostPointSets.Add(new List<GameObject>());
		orphanGhostPointSets.Add(new List<GameObject>());
		orphanGhostPointSets.Add(new List<GameObject>());
		orphanGhostPointSets.Add(new List<GameObject>());
		orphanGhostPointSets.Add(new List<GameObject>());
		orphanGhostPointSets.Add(new List<GameObject>());
		orphanGhostPointSets.Add(new List<GameObject>());
		orphanGhostPointSets.Add(new List<GameObject>());
		orphanGhostPointSets.Add(new List<GameObject>());
		orphanGhostPointSets.Add(new List<GameObject>()); 
		orphanGhostPointSets.Add(new List<GameObject>());

	}

	/// <summary>
	/// FindGameObjectsWithTag returns only active objects, so a ghost that is already inactive here
	/// is never grouped.
	/// </summary>
	void Start () {
	
		//get ghosts
		GameObject[] go = GameObject.FindGameObjectsWithTag("GhostMaze");
		
		
		//map out orphan sets
		foreach(GameObject g in go){		
		
			GhostControl gc = g.GetComponent<GhostControl>();
			
			// A null GhostControl also enters this branch, but only to be logged.
			if(gc == null || (int)gc.orphan < orphanGhostPointSets.Count){
						
				if(gc != null)
					orphanGhostPointSets[(int)gc.orphan].Add(g);
				else
					Debug.Log ("EMPTY GHOST PT: " + g.name);
				
			}else{
				
				Debug.Log ("LOOKS LIKE YOU NEED TO ADD ANOTHER SPOT IN ARRAY FOR: " + gc.orphan);

			} 
		}
		
		DisableAllGhosts();
	
	}
	
	public void DisableAllGhosts(){
		foreach(List<GameObject> list in orphanGhostPointSets){
			foreach(GameObject g in list){
				g.SetActive(false);
			}
		}
		currentSetActive = Flags.Orphan.None;
	}
	
	public void EnableGhostSet(Flags.Orphan which){
	
		DisableGhostSet(currentSetActive);
		
		List<GameObject> list = orphanGhostPointSets[(int)which];
		
		foreach(GameObject g in list){
			g.SetActive(true);
		}
		
		currentSetActive = which;
	}
	
	public void DisableGhostSet(Flags.Orphan which){
		
		// None has no list to clear, so the first EnableGhostSet after DisableAllGhosts only
		// enables.
		if(which == Flags.Orphan.None) return;
		
		List<GameObject> list = orphanGhostPointSets[(int)which];
		
		foreach(GameObject g in list){
			g.SetActive(false);
		}
	}
	
}
