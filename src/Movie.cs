/*
 * Holds one inspector-assigned MovieTexture, with no behaviour of its own.
 */
using UnityEngine;

public class Movie : MonoBehaviour {
	
	public MovieTexture movieTx;
	
	// Code ///////////////////////////////////////////////////////////////////

}
