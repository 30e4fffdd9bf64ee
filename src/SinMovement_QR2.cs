using UnityEngine;

public class SinMovement_QR2 : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// x swings between -5 and 5, full cycle about 12.6 s.
		transform.position = new Vector3( Mathf.Sin( Time.time * 0.5f ) * 5, 0, 0);
	}
}
