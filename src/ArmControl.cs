using UnityEngine;

/// <summary>
/// arm control class
/// </summary>
public class ArmControl : MonoBehaviour
{
	public Flags.Sex	whichSex;
	public GameObject	femaleArm;
	public GameObject	maleArm;
	public GameObject	femaleHand;
	public GameObject	maleHand;

	public Transform	handheldObjectPivotF;
	public Transform	handheldObjectPivotM;

	/// <summary>
	/// when this comes on
	/// </summary>
	void OnEnable()
	{
		// The saved preference overrides the inspector value whenever AppManager exists.
		if ( AppManager.Instance )
			whichSex = (Flags.Sex)AppManager.Instance.pprefsSex;

		// Any value other than Female shows the male arms.
		if ( whichSex == Flags.Sex.Female )
			ShowFemaleArms( true );
		else
			ShowMaleArms( true );
	}

	/// <summary>
	/// when this disables
	/// </summary>
	void OnDisable()
	{
	}
	
	/// <summary>
	/// return the particular player hand object
	/// </summary>
	public GameObject ReturnHandToControl()
	{
		if ( whichSex == Flags.Sex.Female )
			return femaleHand;
		else
			return maleHand;
	}

	/// <summary>
	/// show the female arms
	/// </summary>
	public void ShowFemaleArms( bool show )
	{
		// The two arms are always set opposite, so ShowFemaleArms(false) shows the male arm.
		femaleArm.SetActive( show );
		maleArm.SetActive( !show );
	}

	/// <summary>
	/// show the male arms
	/// </summary>
	public void ShowMaleArms( bool show )
	{
		maleArm.SetActive( show );
		femaleArm.SetActive( !show );
	}

	/// <summary>
	/// return player hand based on player choice
	/// </summary>
	public GameObject ReturnHand()
	{
		if ( whichSex == Flags.Sex.Female )
			return femaleHand;
		else
			return maleHand;
	}

	/// <summary>
	/// return player arm based on player choice
	/// </summary>
	public GameObject ReturnArm()
	{
		if ( whichSex == Flags.Sex.Female )
			return femaleArm;
		else
			return maleArm;
	}

	/// <summary>
	/// return player hand pivot based on player choice
	/// </summary>
	public Transform ReturnPivot()
	{
		if ( whichSex == Flags.Sex.Female )
			return handheldObjectPivotF;
		else
			return handheldObjectPivotM;
	}
}
