/*
 * When a toy is dropped while the player's collider overlaps the grave, it reports a right or
 * wrong return to the game state manager. The report depends on whether the toy's orphan matches
 * the grave.
 */
using UnityEngine;

public class GraveControl : MonoBehaviour
{
	public Flags.Orphan whoseGrave;
	public Flags.Movie rightToyMovie;
	public Flags.Movie wrongToyMovie;
	Flags.Movie movieToShow;

	void Start ()
	{
		LoadState();
		collider.isTrigger = true;
	}

	/// <summary>
	/// It subscribes only if the manager already exists when enabled.
	/// </summary>
	void OnEnable()
	{
		if (GameStateManager.Instance)
		{
			GameStateManager.Instance.OnToyDropped += ToyDropped;
		}
	}

	void OnDisable()
	{
		if (GameStateManager.Instance)
		{
			GameStateManager.Instance.OnToyDropped -= ToyDropped;
		}
	}

	void ToyDropped(Flags.ToyType toy, Flags.Orphan orphan)
	{
		//see if this toy belongs in this grave
		if (collider.bounds.Intersects(PlayerManagerMk2.Instance.gameObject.collider.bounds))
		{
			if (orphan == whoseGrave)
			{
				//play good results
				movieToShow = rightToyMovie;

				if (GameStateManager.Instance)
				{
					GameStateManager.Instance.DoRightToyReturned(toy, orphan);
				}
			}
			else
			{
				//play bad results
				movieToShow = wrongToyMovie;

				if (GameStateManager.Instance)
				{
					GameStateManager.Instance.DoWrongToyReturned(toy, orphan);
				}
			}

			// The movie is looked up by the grave's orphan, not the dropped toy's.
			MovieManagerMk2.Instance.PlayThisMovie(whoseGrave, movieToShow);
			
			SaveState();
		}
	}


	void SaveState()
	{
	}

	void LoadState()
	{
	}
}
