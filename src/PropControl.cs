/*
 * Gives a scene prop a one-time scripted action that persists through SaveBase's done flag.
 * DoAction either acts at once, or plays idle sound and acts after delay seconds. ApplyGravity
 * drops the prop with a new Rigidbody and plays the action sound on its first impact; MakeNoise
 * plays the action sound. Four seconds after acting, done is set and the position and rotation are
 * saved. LoadState restores them for props already done.
 */
using UnityEngine;
using System.Collections;

public class PropControl : SaveBase
{
	public Flags.PropAction propAction = Flags.PropAction.ApplyGravity;
	public bool doActionAfterDelay = false;
	/// <summary>
	/// This is the number of seconds DelayedAction waits before ActionNow when doActionAfterDelay
	/// is set.
	/// </summary>
	public float delay;
	
	public AudioClip idleSndFx;
	public AudioClip actionSndFx;
	
	/// <summary>
	/// ApplyGravity sets this flag, and the first collision afterwards clears it, so the impact
	/// sound plays once.
	/// </summary>
	bool doingAction = false;
	
	void OnCollisionEnter()
	{
		if(done)
			return;
		
		if(!doingAction)
			return;
			
		if(propAction == Flags.PropAction.ApplyGravity)
		{
			SndFxManager.Instance.SendToPositionAndPlayClip(transform.position, actionSndFx);
			doingAction = false;
		}
	}


	// Code ///////////////////////////////////////////////////////////////////
	
	public void DoAction()
	{
		if(done)
			return;
		
		if(doActionAfterDelay)
		{
			// The idle sound plays as soon as DoAction is called; the action itself follows after
			// delay seconds.
			SndFxManager.Instance.SendToPositionAndPlayClip(transform.position, idleSndFx);
			StartCoroutine(DelayedAction());
		}
		else
			ActionNow();		
	}
	
	void ActionNow()
	{
		if(done)
			return;
		
		switch(propAction)
		{
			case Flags.PropAction.ApplyGravity:
				
				// After AddComponent, the rigidbody shortcut refers to the newly added body.
				gameObject.AddComponent(typeof(Rigidbody));
				rigidbody.useGravity = true;
				
				doingAction = true;
		
				break;
			case Flags.PropAction.MakeNoise:
				SndFxManager.Instance.SendToPositionAndPlayClip(transform.position, actionSndFx);
				break;
		}
		
		// Every ActionNow starts its own four-second timer before done is set.
		StartCoroutine(DelayedSaveState());
	}
	
	IEnumerator DelayedAction()
	{
		yield return new WaitForSeconds(delay);
		ActionNow();
	}
	
	IEnumerator DelayedSaveState()
	{
		yield return new WaitForSeconds(4f);
		
		// Until done is set, repeated DoAction calls can trigger the action again.
		done = true;
		SaveState();
	}
	

	public override void SaveState()
	{
		base.SaveState();
		
		// Before done, only SaveBase's own state is saved, not the position.
		if(!done)
			return;
		
		if(SavedGamesManager.Instance)
			SavedGamesManager.Instance.SaveGameObjectState(name, transform.position, transform.localEulerAngles);
	}
	
	public override void LoadState()
	{
		base.LoadState();
		
		// Load only if action has been executed
		if(done)
		{
	
			if(!SavedGamesManager.Instance)
				return;
			if(SavedGamesManager.Instance.previousGameState == null )
				return;
	
			if(SavedGamesManager.Instance.previousGameState[name] != null)
			{
				float px = SavedGamesManager.Instance.previousGameState[name]["px"].AsFloat;
				float py = SavedGamesManager.Instance.previousGameState[name]["py"].AsFloat;
				float pz = SavedGamesManager.Instance.previousGameState[name]["pz"].AsFloat;
				
				float ex = SavedGamesManager.Instance.previousGameState[name]["ex"].AsFloat;
				float ey = SavedGamesManager.Instance.previousGameState[name]["ey"].AsFloat;
				float ez = SavedGamesManager.Instance.previousGameState[name]["ez"].AsFloat;
				
				
				Vector3 pos = new Vector3(px, py, pz);
				// A zero position counts as nothing stored. Example: px, py and pz all 0 leaves
				// the prop where the scene placed it, but it is still re-saved.
				if(pos != Vector3.zero)
				{
					transform.position = pos;
					transform.localEulerAngles = new Vector3(ex, ey, ez);
				}
				
				SaveState();
			}
		}
	}
	
}
