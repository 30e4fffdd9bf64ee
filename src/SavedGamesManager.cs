using UnityEngine;
using SimpleJSON;

/// <summary>
/// Persistent keeper of the saved game: one JSON object with an entry per saving object, kept in
/// PlayerPrefs so a later run can continue it.
/// </summary>
public class SavedGamesManager : MonoBehaviour
{
	//SINGLETON
	private static SavedGamesManager instance;
	public static SavedGamesManager Instance{get{ return instance;}}

	const string saveKey = "SavedGame";

	/// <summary>
	/// The kept game that objects restore from; null when no save was loaded.
	/// </summary>
	public JSONNode previousGameState;
	JSONNode currentGameState = new JSONClass();

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void StartNewGame()
	{
		previousGameState = null;
		currentGameState = new JSONClass();
		Write();
	}

	/// <summary>
	/// Continues the kept game: objects restore from previousGameState and save on into a copy of it.
	/// </summary>
	public void LoadSaveData()
	{
		string saved = PlayerPrefs.GetString(saveKey, "");

		if (saved == "")
		{
			StartNewGame();
			return;
		}

		previousGameState = JSONNode.Parse(saved);
		currentGameState = JSONNode.Parse(saved);
	}

	public void SaveIntState(string name, int value)
	{
		Entry(name)["int"] = value.ToString();
		Write();
	}

	public void SaveRepeatState(string name, bool done)
	{
		Entry(name)["repeat"] = done.ToString();
		Write();
	}

	public void SaveAudioState(string name, float playat)
	{
		Entry(name)["playat"] = Number(playat);
		Write();
	}

	public void SaveGameObjectState(string name, Vector3 pos, Vector3 euler)
	{
		JSONNode entry = Entry(name);
		entry["px"] = Number(pos.x);
		entry["py"] = Number(pos.y);
		entry["pz"] = Number(pos.z);
		entry["ex"] = Number(euler.x);
		entry["ey"] = Number(euler.y);
		entry["ez"] = Number(euler.z);
		Write();
	}

	/// <summary>
	/// Toys are kept under their orphan's name.
	/// </summary>
	public void SaveToyState(Flags.ToyType toy, Vector3 pos, Vector3 euler, Flags.Orphan orphan)
	{
		SaveGameObjectState(orphan.ToString(), pos, euler);
	}

	JSONNode Entry(string name)
	{
		if (currentGameState[name] == null)
		{
			currentGameState[name] = new JSONClass();
		}

		return currentGameState[name];
	}

	static string Number(float f)
	{
		return f.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	void Write()
	{
		PlayerPrefs.SetString(saveKey, currentGameState.ToString());
	}
}
