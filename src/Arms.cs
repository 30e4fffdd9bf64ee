/*
 * Keeps inspector references to the arms' pivots, toy pivots and animator. On Awake it hides its
 * own GameObject and records its parent transform and that parent's local position.
 */
using UnityEngine;

public class Arms : MonoBehaviour {
	
	public Transform phonePivot;
	public Transform toyPivot;
	public Transform carriedItemPivot;

	public ToyPivot[] toyPivots;
	
	public Animator anim;
	

	public Transform armsParent;

	public Vector3 armsParentOldPosition;
	
	// Code ///////////////////////////////////////////////////////////////////
	
	void Awake()
	{
		gameObject.SetActive(false);
		
		// Save old Position
		armsParent = transform.parent;
		armsParentOldPosition = armsParent.localPosition;
		
	}
	
	public void ChangeToyPivot(Flags.ToyType toy)
	{
	}



}
