/*
 * A window interactable whose Interact and InteractOff pass straight through to InteractBase.
 */
using UnityEngine;

public class WindowControl : InteractBase
{
	// Code ///////////////////////////////////////////////////////////////////
	
	public override void Interact()
	{
		base.Interact();
	}
	
	public override void InteractOff()
	{
		base.InteractOff();
	}

}
