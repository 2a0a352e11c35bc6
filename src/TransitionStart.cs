/*
 * Starts a level: spawns the character chosen by levelCharacter from CharacterPool, inactive at
 * RespawnPoint, and wires it into LevelMenus, each replay dummy and the camera; one second later
 * it activates and respawns it, enables its sprite and the first dummy, and toggles the Timer.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class TransitionStart : MonoBehaviour {

	GameObject player;
	GameObject refPlayer;
	public Transform	DummyPool;
	public GameObject	FirstDummy;
	public GameObject 	RespawnPoint;
	public int levelCharacter;
	public int xScale = 1;

	void Start()
	{
		MasterAudio.PlaylistMasterVolume = .3f;
		GetCharacter();
		Camera.main.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX>().TransitionEnter ();
		StartCoroutine(startLevel());
	}

	IEnumerator startLevel()
	{
		yield return new WaitForSeconds (1);
		player.SetActive(true);
		player.GetComponent<PlatformerPro.Character>().Respawn(xScale, false);
		player.GetComponentInChildren<SpriteRenderer> ().enabled = true;
		FirstDummy.SetActive(true);
		// ChangeActiveState flips the flag rather than setting it, so the Timer must start
		// inactive for timing to begin here.
		gameObject.GetComponent<Timer> ().ChangeActiveState ();
		yield break;
	}

	void GetCharacter()
	{
		// Any value other than 0 selects the second character.
		if (levelCharacter == 0) {
			FindCharacter("Super Boy");
		}
		else {
			FindCharacter("Indy Boy");
		}
	}



	void FindCharacter(string name)
	{
		// If no pool entry has the name, nothing is spawned and player stays null.
		for (int i = 0; i < CharacterPool.instance.characterPool.Length; i++)
		{
			if (CharacterPool.instance.characterPool[i].name == name)
			{
				refPlayer = CharacterPool.instance.characterPool[i];
				player = Instantiate (refPlayer, new Vector3(RespawnPoint.transform.position.x, RespawnPoint.transform.position.y, RespawnPoint.transform.position.z), Quaternion.identity) as GameObject;
				player.SetActive(false);

				gameObject.GetComponent<LevelMenus> ().player = player;

				foreach (Transform dummy in DummyPool)
				{
					dummy.GetComponent<ReplayPlayer>().SetPlayer(player);
				}
				
				Camera.main.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D> ().AddCameraTarget (player.transform, 1, 1, 0, new Vector2(0, -1));
				// Only the first entry with a matching name is used.
				break;
			}
		}

	}
}
