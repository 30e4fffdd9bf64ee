/*
 * Has no behaviour; MovieStreamingScene pairs a Flags.Movie value with a scene name.
 */
using UnityEngine;

public class MovieManager : MonoBehaviour
{

}

[System.Serializable]
public class MovieStreamingScene{
	public string actualLevelName;
	public Flags.Movie name;
}
