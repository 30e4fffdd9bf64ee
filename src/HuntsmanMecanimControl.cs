/*
 * Drives the huntsman's animation, movement and sound from the state held by the huntsman manager
 * singleton. DoAction reads that state and then places, hides or shows the character, or sends it
 * off on the nav mesh agent. LateUpdate watches for arrival, and StopWandering then moves the
 * state on; timed coroutines later hand control back to the manager to patrol or hide. When the
 * agent is off, movement comes from the Animator's Walking float: coroutines ramp it and
 * OnAnimatorMove turns it into forward motion. Scripted turns rotate the transform directly and
 * raise TurningDoneEvent. One shared audio source carries the breathing, falling and moving clips,
 * and a second source loops the ticking.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[RequireComponent (typeof (CapsuleCollider))]
[RequireComponent (typeof (Animator))]
public class HuntsmanMecanimControl : MonoBehaviour
{
	private Animator anim;
	/// <summary>
	/// Last value passed to Crouch, mirrored into the Animator's Crouch bool.
	/// </summary>
	private bool crouching;
	
	public ParticleEmitter dustParticles;
	public Transform poof;
	public GameObject mesh;
	public GameObject hidingRock;
	
	public AudioSource environSndSrc;
	public AudioClip fallingSndFx;
	public AudioClip breathSndFx;
	public AudioSource ticking;
	public AudioClip tickingSndFx;
	
	public AudioClip appearingSndFx;
	public AudioClip disappearingSndFx;
	
	/// <summary>
	/// Set in Start before Start's own DoAction calls, which place the character through it.
	/// </summary>
	private Transform me; // local
	private bool environPausedByGame, tickingPausedByGame;

	// Nav Agent and Mesh 
	public NavMeshAgent agent;
	public HuntsmanHuntingControl hhc;
	/// <summary>
	/// LateUpdate does nothing while this is unset; only OffWandering sets it and nothing here
	/// clears it.
	/// </summary>
	private Transform navTarget; // what we are navigating towards
	
	/// <summary>
	/// Set by OffWandering and cleared by StopWandering; this class does not read it.
	/// </summary>
	public bool goingWandering;
	/// <summary>
	/// True from Drop until MoveToNewHidingSpot; while it is set, StartAWandering does nothing.
	/// </summary>
	public bool doingMagic;
	
	/// <summary>
	/// Forward speed in units per second at Walking 1 while the agent is off; at Walking 0.5 and
	/// speed 4 this moves 2 units per second.
	/// </summary>
	public float meshMoveSpeed = 4f;
	/// <summary>
	/// Wait before 90-degree walking turns start rotating; delayBeforeIdleTurning does the same for
	/// 180-degree turns.
	/// </summary>
	public float delayBeforeTurning = 1f;
	public float delayBeforeIdleTurning = 1f;
	/// <summary>
	/// Walking value below which walking turns are skipped, and to which they slow the walk.
	/// </summary>
	public float walkingTurnSpeed = 0.6f;
	public float turningSpeedInEulersPerSecond = 120f;
	public float idleTurningSpeedInEulersPerSecond = 120f;
	
	public float fallingSndVolume = 1f;
	public float breathingSndVolume = 0.5f;
	public float tickingSndVolume = 0.5f;
	
	/// <summary>
	/// Silences both sources at load, so nothing sounds until a state plays them.
	/// </summary>
	void Awake()
	{
		ticking.Stop();
		environSndSrc.Stop();
	}
	
	/// <summary>
	/// The events are removed again in OnDisable, so toggling the object with DisableHuntsman and
	/// EnableHuntsman leaves at most one subscription. GetComponent overwrites any agent or hunting
	/// control set in the Inspector on each enable.
	/// </summary>
	void OnEnable()
	{
		if(AppManager.Instance)
		{
			AppManager.Instance.OnGameTogglePaused += TogglePause;
			AppManager.Instance.OnGameOver += GameOver;
		}
		
		agent = GetComponent<NavMeshAgent>();
		hhc = GetComponent<HuntsmanHuntingControl>();
	}
	
	void OnDisable()
	{
		if(AppManager.Instance)
		{
			AppManager.Instance.OnGameTogglePaused -= TogglePause;
			AppManager.Instance.OnGameOver -= GameOver;
		}
	}
	
	void Start()
	{
		anim = GetComponent<Animator>();
		
		// Gives the second layer full weight only when the controller has exactly two layers.
		if(anim.layerCount == 2)
			anim.SetLayerWeight(1, 1.0f);

		// Must come before the DoAction calls below, which move the character through me.
		me = transform;
		
		// Once enough toys have been returned, the hunt starts in the maze whatever state was
		// stored.
		if(GameStateManager.Instance.totalToysReturned >= GameStateManager.Instance.toysRequiredForHuntsmanInMaze)
		{
			// skip down and start patroling
			HuntsmanManager.Instance.ACTION = Flags.HuntsmanState.LookingForPlayer;
			HuntsmanManager.Instance.PatrolMaze(true);
		}
		else if(HuntsmanManager.Instance.ACTION == Flags.HuntsmanState.WaitingToZapPlayer)
		{
			// A pending zap wait resumes at a random manager point before DoAction restarts it.
			MoveToSpawnPointAndWait(HuntsmanManager.Instance.ReturnRandomPt(true), false);
			DoAction();
		}
		else
		{
			DoAction();
		}
	}
	
	/// <summary>
	/// Checks for arrival after the frame's updates. It does nothing while the player is ignored,
	/// the agent is off or no target is set.
	/// </summary>
	void LateUpdate() 
	{
		if(HuntsmanManager.Instance.ignorePlayer == true) return;
		if(agent.enabled == false) return;
		if(!navTarget) return;
		
		// player is not accessable in maze
		if(HuntsmanManager.Instance.ACTION == Flags.HuntsmanState.LookingForPlayer)
		{
			if(agent.velocity == Vector3.zero)
			{
				// waiting to connect to a navmesh
				return;
			}
			
			// Reassigned every frame so the agent follows a moving target; ReturnToHidingSpot
			// keeps the destination that OffWandering set once.
			agent.destination = navTarget.position;
			
			// check if iam there, then stop and wander around for a very short time
			if(agent.remainingDistance < agent.stoppingDistance) 
			{
				StopWandering(); // stop it from walking now
			}
		}
		else if(HuntsmanManager.Instance.ACTION == Flags.HuntsmanState.ReturnToHidingSpot)
		{
			if(agent.velocity == Vector3.zero)
			{
				// waiting to connect to a navmesh
				return;
			}
			
			// check if iam there, then stop and wander around for a very short time
			if(agent.remainingDistance < agent.stoppingDistance) 
			{
				StopWandering(); // this will cause hiding
			}
		}	
	}
	
	/// <summary>
	/// Runs Drop one second after it is started.
	/// </summary>
	IEnumerator TestDrop()
	{
		yield return new WaitForSeconds(1);
		Drop();
	}
	
	/// <summary>
	/// Fades both sources through the audio manager. The fades run as coroutines on this component,
	/// so they stop if it is deactivated.
	/// </summary>
	void GameOver()
	{
		Debug.Log("Huntsman doing game over stuff");
		StartCoroutine(AudioManager.Instance.FadeOutAudioChannel(environSndSrc, false));
		StartCoroutine(AudioManager.Instance.FadeOutAudioChannel(ticking, false));
	}
	
	public void EnableHuntsman()
	{
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Deactivating runs OnDisable, which unsubscribes from the pause and game-over events, and it
	/// stops this component's coroutines.
	/// </summary>
	public void DisableHuntsman()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Returns quietly when no manager exists; states not listed in the switch do nothing.
	/// </summary>
	public void DoAction()
	{
		if(!HuntsmanManager.Instance) 
		{
			return;
		}
			
		switch(HuntsmanManager.Instance.ACTION)
		{
			case Flags.HuntsmanState.Crouch:
				HuntsmanManager.Instance.ignorePlayer = true;
				// Passing false leaves him standing idle at the point, not crouched.
				MoveToSpawnPointAndWait(HuntsmanManager.Instance.ReturnRandomPt(true), false);
				PlayBreathingSndFx();
				PlayTicking();
				break;
				
			case Flags.HuntsmanState.InRafters:
				HuntsmanManager.Instance.ignorePlayer = true;
				// If no point carries this tag, nothing moves and ignorePlayer stays true.
				GameObject rp = GameObject.FindGameObjectWithTag("HuntsmanRafterPt");
				
				if(rp != null)
				{
					me.position = rp.transform.position;
					me.rotation = rp.transform.rotation;
					InRafters();
				}
				break;
			
			case Flags.HuntsmanState.LookingForPlayer:
				Debug.Log("Roaming maze lookingn for player to zap");
				HuntsmanManager.Instance.idleZapping = false;
				// Shows the mesh's parent again, which Hide turned off.
				mesh.transform.parent.gameObject.SetActive(true);
				agent.enabled = true;
				OffWandering(HuntsmanManager.Instance.wanderToPt);
				PlayBreathingSndFx();
				PlayTicking();
				break;
				
			case Flags.HuntsmanState.ReturnToHidingSpot:
				agent.enabled = true;
				OffWandering(HuntsmanManager.Instance.wanderToPt);
				PlayBreathingSndFx();
				PlayTicking();
				break;
				
			case Flags.HuntsmanState.Hide:
				HuntsmanManager.Instance.ignorePlayer = true;
				Transform hp = HuntsmanManager.Instance.ReturnHidingSpot();
				
				me.position = hp.transform.position;
				me.rotation = hp.transform.rotation;
				
				// Hiding swaps the visible body for the rock.
				mesh.transform.parent.gameObject.SetActive(false);
				hidingRock.SetActive(true);
				HuntsmanManager.Instance.inMaze = true;
				break;
				
			case Flags.HuntsmanState.WaitingToZapPlayer:
				hhc.IdleHunt();
				PlayBreathingSndFx();
				PlayTicking();
				HuntsmanManager.Instance.ignorePlayer = false;
				// Started by name, so StopDelayEndWaitingToZapPlayer can stop it.
				StartCoroutine("DelayEndWaitingToZapPlayer");
				break;
		}
	}
	
	/// <summary>
	/// Ends an unattended zap wait after 30 seconds by handing control back to the manager: patrol
	/// if in the maze, otherwise hide in the room.
	/// </summary>
	IEnumerator DelayEndWaitingToZapPlayer()
	{
		yield return new WaitForSeconds(30);
		
		if(HuntsmanManager.Instance.inMaze)
			HuntsmanManager.Instance.PatrolMaze(false);
		else
			HuntsmanManager.Instance.HideInRoom();
	}
	
	public void StopDelayEndWaitingToZapPlayer()
	{
		StopCoroutine("DelayEndWaitingToZapPlayer");
	}
	
	// what happens when off wander is complete
	public void StopWandering()
	{
		goingWandering = false;
		agent.Stop();
		agent.ResetPath();
		Idle();

		if(HuntsmanManager.Instance.ACTION == Flags.HuntsmanState.ReturnToHidingSpot)
		{
			hhc.healthZapperTrigger.SetActive(false);
			
			// back at the spot, but arrived in maze
			HuntsmanManager.Instance.ACTION = Flags.HuntsmanState.Hide;
			DoAction();
		}
		else // start waiting to get ready to zap
		{
			HuntsmanManager.Instance.ACTION = Flags.HuntsmanState.WaitingToZapPlayer;
			DoAction();
			// the timer below ends this wait, not the longer one DoAction started
			StopDelayEndWaitingToZapPlayer();
			
			// after x seconds -- head back to hiding
			StartCoroutine(DelayReturnHiding());
		}
	}
	
	// so we can send him back to the maze to wander
	IEnumerator DelayReturnHiding()
	{
		yield return new WaitForSeconds(10);
		
		HuntsmanManager.Instance.idleZapping = false;
		HuntsmanManager.Instance.PatrolMaze(false);
	}
	
	/// <summary>
	/// Toggles by current play state; only a source that the pause caught playing plays again.
	/// </summary>
	public void TogglePause()
	{
		if(environSndSrc.isPlaying)
		{
			environSndSrc.Pause();
			environPausedByGame = true;
		}
		else if(environPausedByGame)
		{
			environSndSrc.Play();
			environPausedByGame = false;
		}
		
		if(ticking.isPlaying)
		{
			PauseTicking();
			tickingPausedByGame = true;
		}
		else if(tickingPausedByGame)
		{
			PlayTicking();
			tickingPausedByGame = false;
		}
	}

	/// <summary>
	/// All three Play methods share environSndSrc, so each cuts off whatever clip is playing; the
	/// falling clip plays once.
	/// </summary>
	public void PlayFallingSndFx()
	{
		if(environSndSrc.isPlaying) environSndSrc.Stop();
		
		environSndSrc.volume = fallingSndVolume;
		environSndSrc.clip = fallingSndFx;
		environSndSrc.loop = false;
		environSndSrc.Play();
	}
	
	/// <summary>
	/// Loops until another clip replaces it or the source is stopped.
	/// </summary>
	public void PlayBreathingSndFx()
	{
		if(environSndSrc.isPlaying) environSndSrc.Stop();
		
		environSndSrc.volume = breathingSndVolume;
		environSndSrc.clip = breathSndFx;
		environSndSrc.loop = true;
		environSndSrc.Play();
	}

	
	/// <summary>
	/// Plays the given clip once at the breathing volume.
	/// </summary>
	public void PlayMovingSndFx(AudioClip ac)
	{
		if(environSndSrc.isPlaying) environSndSrc.Stop();
		
		environSndSrc.volume = breathingSndVolume;
		environSndSrc.clip = ac;
		environSndSrc.loop = false;
		environSndSrc.Play();
	}
	
	public void PlayTicking()
	{
		// Skips when already playing, so the repeated calls from DoAction do not restart the loop.
		if(!ticking.isPlaying)
		{
			ticking.volume = tickingSndVolume;
			ticking.clip = tickingSndFx;
			ticking.loop = true;
			ticking.Play();
		}
	}
	
	public void PauseTicking()
	{
		ticking.Pause();
	}
	
	
	/// <summary>
	/// Sets the target and destination, starts the walk ramp and resumes the agent, so that
	/// LateUpdate can detect arrival. A null target fails at the position read.
	/// </summary>
	public void OffWandering(Transform target)
	{
		navTarget = target;
		
		agent.destination = navTarget.position;
		
		WalkForNavigation();
		
		goingWandering = true;
		HuntsmanManager.Instance.ignorePlayer = false;
	}
	
	public void StartAWandering()
	{
		if(doingMagic == true) return; // is in middle of drop off
		
		// Started by name so StopAWandering can end it.
		StartCoroutine("WaitAroundForPlayerToReAppear");
	}
	
	public void StopAWandering()
	{
		StopCoroutine("WaitAroundForPlayerToReAppear");
	}
	
	IEnumerator WaitAroundForPlayerToReAppear()
	{
		// wander around, and zap them on surprise
		yield return new WaitForSeconds(Random.Range(7f, 15f));
		
		if(HuntsmanManager.Instance.inMaze)
			HuntsmanManager.Instance.PatrolMaze(false);
		else
			HuntsmanManager.Instance.HideInRoom();
	}
	
	public void StartZapping()
	{
		HuntsmanManager.Instance.ACTION = Flags.HuntsmanState.WaitingToZapPlayer;
		DoAction();
	}
	
	/// <summary>
	/// Applies the node's animation action, then lets the node run its own passing action; a null
	/// node does nothing.
	/// </summary>
	void WayPointReached(HuntsmanPathNode hpn)
	{
		if(hpn != null)
		{
			PathState(hpn.pathNodeAction);
			hpn.DoPassingNodeAction();
		}
	}
	
	/// <summary>
	/// Teleports to the point. If the point carries a spawn point component, its action is applied
	/// and its ChangeToNode coroutine runs on this component.
	/// </summary>
	public void MoveToSpawnPoint(GameObject pt)
	{
		me.position = pt.transform.position;
		me.rotation = pt.transform.rotation;
		
		HuntsmanSpawnPoint hsp = pt.GetComponent<HuntsmanSpawnPoint>();
		
		if(hsp != null) 
		{
			PathState(hsp.spawnPointAction);
			StartCoroutine(hsp.ChangeToNode());
		}
	}
	
	public void MoveToSpawnPointAndWait(GameObject pt, bool crouch)
	{
		me.position = pt.transform.position;
		me.rotation = pt.transform.rotation;
		// Reactivates the mesh, which the drop sequence turns off.
		mesh.SetActive(true);
		
		if(crouch)
			Crouch(crouch);
		else
			Idle();
	}
	
	/// <summary>
	/// Maps a path node action to a movement routine; unlisted actions do nothing.
	/// </summary>
	public void PathState(Flags.PathNodeAction pna)
	{
		switch(pna)
		{
			case Flags.PathNodeAction.Idle:
				Idle(); 
				break;
				
			case Flags.PathNodeAction.Walk:
				Walk();
				break;
				
			case Flags.PathNodeAction.RightTurn:
				TurnRightWhileWalking();
				break;
				
			case Flags.PathNodeAction.LeftTurn:
				TurnLeftWhileWalking();
				break;
				
			case Flags.PathNodeAction.AroundLeft:
				TurnAroundLeft();
				break;
				
			case Flags.PathNodeAction.AroundLeftAndWalk:
				TurnAroundLeftAndWalk();
				break;
				
			case Flags.PathNodeAction.AroundRight:
				TurnAroundRight();
				break;
				
			case Flags.PathNodeAction.AroundRightAndWalk:
				TurnAroundRightAndWalk();
				break;
				
			case Flags.PathNodeAction.Crouch:
				Crouch(true);
				break;
				
			case Flags.PathNodeAction.AroundRandomAndWalk:
				// Integer Random.Range returns 0 to 99, so 0 to 50 picks the right turn: 51
				// chances in 100, against 50 in TurnAround.
				int ar = Random.Range(0, 100);
				
				if(ar <= 50)
				{
					TurnAroundRightAndWalk();
				}
				else
				{
					TurnAroundLeftAndWalk();
				}
				break;
				
			default:
				break;
		}
	}
	
	public void ResetToIdle()
	{
		anim.SetBool("InRafters", false);
		HuntsmanManager.Instance.ignorePlayer = true;
		Idle();
	}

	
	/// <summary>
	/// Runs only while the agent is off. It moves along local forward by Walking times
	/// meshMoveSpeed times frame time; at Walking 1, speed 4 and 60 fps that is about 0.067 per
	/// frame.
	/// </summary>
	void OnAnimatorMove() // calling this causes it to not use navmesh 
	{
		if(agent.enabled == true) return; // dont move us anywhere since navmesh isusing it
		
		// has an animator
		if(anim) 
		{
			me.Translate(Vector3.forward * (anim.GetFloat("Walking") * meshMoveSpeed * Time.deltaTime));
		}
	}
	
	public void Walk()
	{
		// Ramps Walking towards 1 over about a second, replacing any running ramp.
		StartIncrementor(">", "Walking");
		HuntsmanManager.Instance.ignorePlayer = false;
	}
	
	public void WalkForNavigation()
	{
		// start mecanim
		StartIncrementor(">", "Walking");
		HuntsmanManager.Instance.ignorePlayer = false;
		// Resume undoes the Stop that Idle calls on the agent.
		agent.Resume();
	}

	
	/// <summary>
	/// Stops the agent if it is on, halts the upward ramp and sets Walking to 0.
	/// </summary>
	public void Idle()
	{
		if(agent.enabled == true)
			agent.Stop();
		
		StopCoroutine("IncreaseMecanimFloat");
		anim.SetFloat("Walking", 0);
	}

	public void TurnLeft()
	{
		anim.SetBool("WalkTurnLeft", true);
		StartCoroutine(RotateMesh90Left(false)); // dont walk after
	}
	
	public void TurnRight()
	{
		anim.SetBool("WalkTurnRight", true);
		StartCoroutine(RotateMesh90Right(false));  // dont walk after
	}
	
	public void TurnAround()
	{
		int ar = Random.Range(0, 100);
		
		if(ar < 50)
		{
			TurnAroundRight();
		}
		else
		{
			TurnAroundLeft();
		}
	}
	
	public void TurnAroundRight()
	{
		anim.SetBool("TurnAroundRight", true);
		StartCoroutine(RotateMesh180Right());
	}
	
	public void TurnAroundRightAndWalk()
	{
		anim.SetBool("TurnAroundRight", true);
		Idle();
		StartCoroutine(RotateMesh180RightAndWalk());
	}
	
	public void TurnRightWhileWalking()
	{
		// Skips the turn unless walking at least walkingTurnSpeed, then slows the walk to that
		// speed; at 0.6, a Walking of 0.4 does nothing.
		if(anim.GetFloat("Walking") < walkingTurnSpeed)
			return;
		
		anim.SetBool("WalkTurnRight", true);
		anim.SetFloat("Walking", walkingTurnSpeed);
		StartCoroutine(RotateMesh90Right());
		
	}
	
	public void TurnAroundLeft()
	{
		anim.SetBool("TurnAroundLeft", true);
		StartCoroutine(RotateMesh180Left());
	}

	public void TurnAroundLeftAndWalk()
	{
		anim.SetBool("TurnAroundLeft", true);
		Idle();
		StartCoroutine(RotateMesh180LeftAndWalk());
	}
	
	public void TurnLeftWhileWalking()
	{
		if(anim.GetFloat("Walking") < walkingTurnSpeed)
			return;
		
		anim.SetBool("WalkTurnLeft", true);
		anim.SetFloat("Walking", walkingTurnSpeed);
		StartCoroutine(RotateMesh90Left());
	}
	
	public void InRafters()
	{
		anim.SetBool("InRafters", true);
		anim.SetFloat("Walking", 0);
		HuntsmanManager.Instance.ignorePlayer = true;
	}
	
	/// <summary>
	/// Starts a timed chain: 0.4 s to the drop pose, 1.8 s to dust, 4 s to a zap wait, 34 s to a
	/// poof, then dissolve and hide about 4.75 s later, roughly 45 s in all. The falling sound
	/// starts at once.
	/// </summary>
	public void Drop()
	{
		doingMagic = true;
		
		StartCoroutine(DelayDrop());
		PlayFallingSndFx();
	}
	
	IEnumerator DelayDrop()
	{
		yield return new WaitForSeconds(0.4f);
		
		anim.SetBool("Drop", true);
		anim.SetBool("InRafters", false);
		
		StartCoroutine(DelayPuffOfDust());
	}
	
	IEnumerator DelayPuffOfDust()
	{
		yield return new WaitForSeconds(1.8f);
		
		if(dustParticles)
			dustParticles.emit = true;
		
		// The reference is cleared after one use, so a later drop shows no dust.
		dustParticles = null;
		
		StartCoroutine(DelayToDisappear());
	}
	
	IEnumerator DelayToDisappear()
	{
		yield return new WaitForSeconds(4);
		
		HuntsmanManager.Instance.ACTION = Flags.HuntsmanState.WaitingToZapPlayer;
		DoAction();
		// This sequence ends the wait itself, so the 30 s timer DoAction started is stopped.
		StopDelayEndWaitingToZapPlayer();
		
		yield return new WaitForSeconds(34); // switch to poof
		
		Transform thePoof = Instantiate(poof, transform.position, Quaternion.identity) as Transform;
		
		yield return new WaitForSeconds(1.5f);
		
		//dissolve
		StartCoroutine(Dissolve());
		
		// The two waits give the dissolve 3.25 s; it needs about a second from full opacity.
		yield return new WaitForSeconds(0.75f);
		
		yield return new WaitForSeconds(2.5f);
		
		mesh.SetActive(false);
		// Puts back an opaque shader after Dissolve's transparent one, before the mesh is shown
		// again.
		mesh.renderer.material.shader = Shader.Find("Bumped Diffuse");
		
		anim.SetBool("Drop", false);
		thePoof.SendMessage("StopEmitting");
		
		// ends the wait begun above: HideInRoom turns its zappers off, then sends him to a crouch point
		HuntsmanManager.Instance.HideInRoom();
	}
	
	public void MoveToNewHidingSpot()
	{
		// Ends the drop state, so StartAWandering works again.
		doingMagic = false;
		
		// move him to crouch point
		HuntsmanManager.Instance.ACTION = Flags.HuntsmanState.Crouch;
		DoAction();
	}
	
	/// <summary>
	/// Plays the appearing clip after 8 s, then breathing 9 s later, 17 s after the start.
	/// </summary>
	public IEnumerator DelayPlayAppearingSndFx()
	{
		yield return new WaitForSeconds(8);
		
		PlayMovingSndFx(appearingSndFx);
		
		StartCoroutine(DelayPlayBreathingSndFx());
	}
	
	public IEnumerator DelayPlayBreathingSndFx()
	{
		yield return new WaitForSeconds(9);

		PlayBreathingSndFx();
	}
	
	/// <summary>
	/// Shrinks x by 0.01 per frame and y and z by frame time. The loop ends on x alone; from 1 it
	/// takes 99 frames.
	/// </summary>
	public IEnumerator ScaleDown()
	{
		while(this.gameObject.transform.localScale.x > 0.01f)
		{
			Vector3 scl = new Vector3(this.gameObject.transform.localScale.x - 0.01f, this.gameObject.transform.localScale.y - Time.deltaTime, this.gameObject.transform.localScale.z - Time.deltaTime);
			this.gameObject.transform.localScale = scl;
			yield return null;
		}
	}
	
	/// <summary>
	/// Switches to a transparent shader and lowers alpha by frame time each frame, so full opacity
	/// fades out in about a second. Renderer.material returns this renderer's own material
	/// instance.
	/// </summary>
	public IEnumerator Dissolve()
	{
		Material mat = mesh.renderer.material;
		mat.shader = Shader.Find("Transparent/Diffuse"); // Diffuse
		
		while(mat.color.a > 0.0f)
		{			
			Color ncol = new Color(mat.color.r, mat.color.g, mat.color.b, mat.color.a - Time.deltaTime);
			mat.color = ncol;
			yield return null;
		}
		
	}
	
	// pre defined wandering behaviors
	public void WalkingAround()
	{
		anim.SetBool("InRafters", false);
	}
	
	public void Crouch(bool yes)
	{
		crouching = yes;
		anim.SetBool("Crouch", crouching); 
		
		// Crouching also stops movement; uncrouching only clears the bool.
		if(crouching)
			Idle();
	}

	public void RiseAndTurnAround()
	{
	}
	
	/// <summary>
	/// Turns around 2.5 s after starting, then starts a zap wait 7.5 s later.
	/// </summary>
	IEnumerator DelayTurnAround()
	{
		yield return new WaitForSeconds(2.5f);
		
		TurnAround();
		
		yield return new WaitForSeconds(7.5f);

		HuntsmanManager.Instance.ACTION = Flags.HuntsmanState.WaitingToZapPlayer;
		DoAction();
	}
	
	void FootHitGround(GameObject leg)
	{
		switch(leg.tag)
		{
			case "LeftLegBack":
				break;
				
			case "LeftLegFront":
				break;
				
			case "RightLegBack":
				break;
				
			case "RightLegFront":
				break;
		}
	}
	
	/// <summary>
	/// Both counters are started by name, so the stops first end any counter still running.
	/// </summary>
	private void StartIncrementor(string dir, string floatName)
	{
		StopCoroutine("DecreaseMecanimFloat");
		StopCoroutine("IncreaseMecanimFloat");
		
		// A direction of < lowers the float to 0 and > raises it to 1; any other string only stops
		// both.
		switch(dir)
		{
			case "<":
				StartCoroutine("DecreaseMecanimFloat", floatName);
				break;
				
			case ">":
				StartCoroutine("IncreaseMecanimFloat", floatName);
				break;
		}
	}
	
	IEnumerator DecreaseMecanimFloat(string floatName)
	{
		// Lowers the float by frame time until it is at or below 0; from 1 at 60 fps this takes
		// about 60 frames and may end slightly below 0.
		while(anim.GetFloat(floatName) > 0)
		{
			float timer = anim.GetFloat(floatName);
			timer -= Time.deltaTime;
			anim.SetFloat(floatName, timer);
			
			yield return null;
		}
			
	}
	
	IEnumerator IncreaseMecanimFloat(string floatName)
	{
		// Raises the float by frame time until it reaches 1, so from 0 the walk ramps up in about
		// a second and can end slightly above 1.
		while(anim.GetFloat(floatName) < 1)
		{
			float timer = anim.GetFloat(floatName);
			timer += Time.deltaTime;
			anim.SetFloat(floatName, timer);
			
			yield return null;
		}
			
	}
	
	/// <summary>
	/// The walk flag decides whether Walk restarts after the turn; TurnLeft and TurnRight pass
	/// false.
	/// </summary>
	IEnumerator RotateMesh90Right(bool walk=true)
	{
		yield return new WaitForSeconds(delayBeforeTurning);
		StartCoroutine(Rotate90Right(turningSpeedInEulersPerSecond, walk));
	}
	
	IEnumerator RotateMesh90Left(bool walk=true)
	{
		yield return new WaitForSeconds(delayBeforeTurning);
		StartCoroutine(Rotate90Left(turningSpeedInEulersPerSecond, walk));
	}
	
	IEnumerator RotateMesh180Left()
	{
		yield return new WaitForSeconds(delayBeforeIdleTurning);
		StartCoroutine(Rotate180Left(idleTurningSpeedInEulersPerSecond));
	}
	
	IEnumerator RotateMesh180Right()
	{
		yield return new WaitForSeconds(delayBeforeIdleTurning);
		StartCoroutine(Rotate180Right(idleTurningSpeedInEulersPerSecond));
	}
	
	IEnumerator RotateMesh180LeftAndWalk()
	{
		yield return new WaitForSeconds(delayBeforeIdleTurning);
		StartCoroutine(Rotate180LeftAndWalk(idleTurningSpeedInEulersPerSecond));
	}
	
	IEnumerator RotateMesh180RightAndWalk()
	{
		yield return new WaitForSeconds(delayBeforeIdleTurning);
		StartCoroutine(Rotate180RightAndWalk(idleTurningSpeedInEulersPerSecond));
	}
	
	/// <summary>
	/// Adds spd times frame time to the yaw until it reaches the start plus 90. At 120 degrees per
	/// second and 60 fps that is 2 degrees per frame, 45 frames or 0.75 s, and the last step can
	/// overshoot slightly. At the end the bool is cleared and TurningDoneEvent is raised.
	/// </summary>
	IEnumerator Rotate90Right(float spd, bool walk=true)
	{
		float yrot = me.eulerAngles.y;
		float dest = yrot + 90;

		while(yrot < dest)
		{
			yrot += (spd * Time.deltaTime);
			Vector3 eulers = new Vector3(me.eulerAngles.x, yrot, me.eulerAngles.z);
			me.eulerAngles = eulers;
			
			yield return null;
		}
		
		anim.SetBool("WalkTurnRight", false);
		OnTurningDone();
		
		if(walk) Walk();
		
	}
	
	/// <summary>
	/// Mirror of Rotate90Right, lowering the yaw by 90.
	/// </summary>
	IEnumerator Rotate90Left(float spd, bool walk=true)
	{
		float yrot = me.eulerAngles.y;
		float dest = yrot - 90;

		while(yrot > dest)
		{
			yrot -= (spd * Time.deltaTime);
			Vector3 eulers = new Vector3(me.eulerAngles.x, yrot, me.eulerAngles.z);
			me.eulerAngles = eulers;
			
			yield return null;
		}
		
		anim.SetBool("WalkTurnLeft", false);
		OnTurningDone();
		
		if(walk) Walk();
		
	}
	
	/// <summary>
	/// Same stepping for 180 degrees, which takes 1.5 s at 120 degrees per second.
	/// </summary>
	IEnumerator Rotate180Right(float spd)
	{
		float yrot = me.eulerAngles.y;
		float dest = yrot + 180;

		while(yrot < dest)
		{
			yrot += (spd * Time.deltaTime);
			Vector3 eulers = new Vector3(me.eulerAngles.x, yrot, me.eulerAngles.z);
			me.eulerAngles = eulers;
			
			yield return null;
		}
		
		anim.SetBool("TurnAroundRight", false);
		OnTurningDone();
	}
	
	IEnumerator Rotate180Left(float spd)
	{
		float yrot = me.eulerAngles.y;
		float dest = yrot - 180;

		while(yrot > dest)
		{
			yrot -= (spd * Time.deltaTime);
			Vector3 eulers = new Vector3(me.eulerAngles.x, yrot, me.eulerAngles.z);
			me.eulerAngles = eulers;
			
			yield return null;
		}
		
		anim.SetBool("TurnAroundLeft", false);
		OnTurningDone();
	}
	
	/// <summary>
	/// Turns as Rotate180Right, then Walk restarts the ramp from the 0 that Idle set.
	/// </summary>
	IEnumerator Rotate180RightAndWalk(float spd)
	{
		float yrot = me.eulerAngles.y;
		float dest = yrot + 180;

		while(yrot < dest)
		{
			yrot += (spd * Time.deltaTime);
			Vector3 eulers = new Vector3(me.eulerAngles.x, yrot, me.eulerAngles.z);
			me.eulerAngles = eulers;
			
			yield return null;
		}
		
		anim.SetBool("TurnAroundRight", false);
		OnTurningDone();
		Walk();
	}
	
	IEnumerator Rotate180LeftAndWalk(float spd)
	{
		float yrot = me.eulerAngles.y;
		float dest = yrot - 180;

		while(yrot > dest)
		{
			yrot -= (spd * Time.deltaTime);
			Vector3 eulers = new Vector3(me.eulerAngles.x, yrot, me.eulerAngles.z);
			me.eulerAngles = eulers;
			
			yield return null;
		}
		
		anim.SetBool("TurnAroundLeft", false);
		OnTurningDone();
		Walk();
	}
	
	public delegate void LocomotionAction();
	
	public event LocomotionAction TurningDoneEvent;
	/// <summary>
	/// Raised at the end of every rotation coroutine; the event is null when nothing has
	/// subscribed.
	/// </summary>
	public virtual void OnTurningDone()
	{
		if(TurningDoneEvent != null)
			TurningDoneEvent();
	}
}
