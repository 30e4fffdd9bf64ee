// Stand-in for the first-person kit: the player's event handler and the interactable base (here derived from SaveBase).
using UnityEngine;

public class vp_FPPlayerEventHandler : MonoBehaviour
{
}

public class vp_Interactable : SaveBase
{
	public virtual bool TryInteract(vp_FPPlayerEventHandler player)
	{
		return false;
	}

	protected virtual void Start()
	{
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnTriggerEnter(Collider col)
	{
	}
}
