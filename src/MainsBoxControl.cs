/*
 * Adds no members; it behaves exactly as DoorBase.
 */
using UnityEngine;

public class MainsBoxControl : DoorBase {
	
	
}
