/*
 * Holds the player object that Scenes.Player reads for the host.
 */
using UnityEngine;

public class LevelMenus : MonoBehaviour {
	public GameObject player;
}
