using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Singleton that picks random appearance and nav points for the huntsman and switches him between
/// patrolling the maze and hiding in a room.
/// </summary>
public class HuntsmanManager : MonoBehaviour
{
	
	//STATE VARS
	public bool hunting = false;
	public bool idleZapping = false;
    [HideInInspector]	
	public bool ignorePlayer = true;
	
	
	//OBJECTS
    [HideInInspector]
    public HuntsmanMecanimControl huntsmanControl;
    [HideInInspector]	
	public HuntsmanHuntingControl huntingControl;
	public GameObject mazeStartPt;
	
	private List<GameObject> appearancePts;//internal
	private List<GameObject> navPts;
	
	//NAV vars
    [HideInInspector]
	public Transform wanderToPt;//temp storage for where I want the huntsman to go
	
	//STATES
    [HideInInspector]
	public bool inMaze = false;//hunting in maze right now
	public Flags.HuntsmanState ACTION;
	
	private int limbTouchCount;
	private bool hasDropped = false;
	

	
	//CONSTS
	private string appearancePtTag = "HuntsmanPt";//to search screen for appearance/disappearance obj pts
	private string navPtTag = "HuntsmanNavPt";//to find navpt
	private int totalLimbsCanTouch = 3;

	
	
	//SINGLETON
	private static HuntsmanManager instance;
	public static HuntsmanManager Instance{get{ return instance;}}
	
	/// <summary>
	/// Only the first instance becomes Instance; a later copy still fills its own point lists but
	/// is never reached through Instance.
	/// </summary>
	void Awake ()
	{
        if (instance == null)
        {
            instance = this;
        }

		appearancePts = new List<GameObject>();
		navPts = new List<GameObject>();
		
		// Points are gathered once here; objects tagged later only join when a list empties and is
		// refilled.
		GameObject[]  ptsToGrab = GameObject.FindGameObjectsWithTag(appearancePtTag);
		foreach (GameObject n in ptsToGrab){
				appearancePts.Add(n);
		}
		
		ptsToGrab = GameObject.FindGameObjectsWithTag(navPtTag);
		foreach (GameObject n in ptsToGrab){
				navPts.Add(n);
		}
			
	}
	
	void OnEnable ()
	{
		if(GameStateManager.Instance){GameStateManager.Instance.OnToyPickedUp += PlayerPickedUpToy;}
		if(AppManager.Instance){AppManager.Instance.OnGameOver += GameOver;}
		
		huntsmanControl = FindObjectOfType(typeof(HuntsmanMecanimControl)) as HuntsmanMecanimControl;
		huntingControl = FindObjectOfType(typeof(HuntsmanHuntingControl)) as HuntsmanHuntingControl;
	}
	
	void OnDisable ()
	{
	    if(GameStateManager.Instance){GameStateManager.Instance.OnToyPickedUp -= PlayerPickedUpToy;}
		if(AppManager.Instance){AppManager.Instance.OnGameOver -= GameOver;}
	}
	
	/// <summary>
	/// Draws a random point without repeats until its list runs dry, then refills from the scene by
	/// tag. With 4 nav points, four calls return each one once before any repeats.
	/// </summary>
	public GameObject ReturnRandomPt(bool hidePt){
		
		GameObject pt;
		int ptIdx = 0;
		
		if(hidePt){
			
			//refill if empty
			if(appearancePts.Count <= 0){
				
				GameObject[]  ptsToGrab = GameObject.FindGameObjectsWithTag(appearancePtTag);
				foreach (GameObject p in ptsToGrab){appearancePts.Add(p);}
				
			}
			
            // Range with int bounds excludes the max, so the index stays inside the list; if no
            // object carries the tag, the refilled list is still empty and indexing throws.
            ptIdx = UnityEngine.Random.Range(0, Instance.appearancePts.Count);
			pt = Instance.appearancePts[ptIdx];
			appearancePts.RemoveAt(ptIdx);//remove until list refilled--so no repeats
			
			
		}else{			
			//refill if empty
			if(navPts.Count <= 0){
				
				GameObject[]  ptsToGrab = GameObject.FindGameObjectsWithTag(navPtTag);
				foreach (GameObject p in ptsToGrab){navPts.Add(p);}
				
			}
		
            ptIdx = UnityEngine.Random.Range(0, Instance.navPts.Count);
			pt = Instance.navPts[ptIdx];
			navPts.RemoveAt(ptIdx);
			
		}
		
		return pt;
		
	}

	
	//////////////////////
	//GAME INTERACTIONS                
	//////////////////////////
	
	public void PlayerEnteringExitingHouse(){
		//check if enough souls before displaying in house
		if(GameStateManager.Instance.totalToysReturned >= GameStateManager.Instance.toysRequiredForHuntingInHouse){
			Debug.Log("Hide in house!!");
		}
	}
	
	/// <summary>
	/// Picking up a toy while already in the maze keeps patrolling from where he is; from outside
	/// he first returns to the maze start point.
	/// </summary>
	public void PlayerPickedUpToy (Flags.ToyType toy, Flags.Orphan orphan){
		if(inMaze){
			PatrolMaze(false);
		}else{
			PatrolMaze(true);
		}
	}
	
	/// <summary>
	/// After totalLimbsCanTouch touches the huntsman drops once; hasDropped stays true, so later
	/// touches do nothing.
	/// </summary>
	public void PlayerTouchedLimb(){
		
		if(hasDropped) return;
		
		
		limbTouchCount ++;
		if(limbTouchCount >= totalLimbsCanTouch){
			huntsmanControl.Drop();
			limbTouchCount = 0;
			hasDropped = true;
		}
	}
	
	public void PlayerHasSurprisedHuntsman(){
		huntsmanControl.RiseAndTurnAround();
	}
	
	public void ReturnToHidingSpot(){
		wanderToPt = FindMazeHidingSpot();
	}
	
	public Transform ReturnHidingSpot(){
		return FindMazeHidingSpot();
	}
	
	//////////////////////
	//HUNTING/PATROLING MODES
	//////////////////////////
	
	public void PatrolMaze(bool moveToCenterOfMazeFirst){
		
		// Sends the huntsman to the maze start, then lets the patrol below take over.
		if(moveToCenterOfMazeFirst){
			//go to middle and wait
			huntsmanControl.MoveToSpawnPointAndWait(mazeStartPt, false);
		}
		
		//since keef might be in rafters
		if(ACTION == Flags.HuntsmanState.InRafters){
			Debug.Log ("in rafters reset to idle");
			huntsmanControl.ResetToIdle();
		}
		
		// State is set before DoAction so the control acts on LookingForPlayer with a fresh wander
		// target.
		inMaze = true;
		wanderToPt = ReturnRandomGrave();
		
		//change state
		ACTION = Flags.HuntsmanState.LookingForPlayer;
		huntsmanControl.DoAction();
		hunting = true;
	}
	
	public void HideInRoom(){
		inMaze = false;
		//remove zappers
		huntingControl.healthZapperTrigger.SetActive(false);
		huntingControl.healthZapperTriggerInside.SetActive(false);
		
		//go outside and turn off trigger so keef can come in
		huntsmanControl.MoveToNewHidingSpot();
	}
	
	

	
	//NAV SPOTS FINDING
	private Transform FindMazeHidingSpot(){
		
		// Returns the first nav point whose lowercased name contains "hide", or null. It searches
		// every tagged nav point, as ReturnRandomPt takes drawn points out of navPts.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag(navPtTag)){
			if(go.name.ToLower().Contains("hide")){
				return go.transform;
			}
		}
		
		return null;
	}
	
	public Transform FindGrave(Flags.Orphan oname){
		
		foreach (GameObject go in GameObject.FindGameObjectsWithTag(navPtTag)){
			// Both names are compared in lower case.
			if(go.name.ToLower().Contains(oname.ToString().ToLower())){
				return go.transform;
			}
		}
			
		return null;
	
	}
	
	public Transform ReturnRandomGrave(){
			return ReturnRandomPt(false).transform;
	}
	
	/////////////////////
	//EVENTS
	/////////////////////////////
	
	void GameOver ()
	{
		
	}
	
}
