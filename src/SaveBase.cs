using UnityEngine;

/// <summary>
/// save base class
/// </summary>
public class SaveBase : MonoBehaviour
{
	public bool		repeatableBetweenSaves;
	public bool		done;

	/// <summary>
	/// default awake
	/// </summary>
	public virtual void Awake()
	{
		// Repeatable objects never load saved state.
		if ( repeatableBetweenSaves == true )
			return;

		LoadState();
	}

	/// <summary>
	/// save repeat flag state
	/// </summary>
	public virtual void SaveState()
	{
		// A missing or destroyed manager converts to false, and then nothing is saved.
		if ( SavedGamesManager.Instance == false )
			return;

		// Repeatable objects are reset rather than saved. The key is gameObject.name, so objects
		// with the same name share one entry.
		if ( repeatableBetweenSaves == true )
			done = false;
		else
			SavedGamesManager.Instance.SaveRepeatState( gameObject.name, done );
	}

	/// <summary>
	/// load repeat flag callback
	/// </summary>
	public virtual void LoadState()
	{
		if ( SavedGamesManager.Instance == false )
			return;

		if ( SavedGamesManager.Instance.previousGameState == null )
			return;

		// SimpleJSON compares a missing key equal to null, so an object absent from the save keeps
		// its inspector value.
		if ( SavedGamesManager.Instance.previousGameState[ gameObject.name ] != null )
		{
			done = SavedGamesManager.Instance.previousGameState[ gameObject.name ]["repeat"].AsBool;
			// The loaded value is written back so the current game state carries it forward.
			SaveState();
		}
	}
}
