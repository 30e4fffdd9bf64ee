/*
 * Declares a MonoBehaviour with no members, which adds no behaviour of its own.
 */
using UnityEngine;

public class MainMenuView : MonoBehaviour {
}
