/*
 * At start, places `flash` at the position and rotation of the `position` object. It then attaches
 * the Canvas `PlayerControls` and the third-person camera to the player and resets player health
 * to 100. This is the same setup `LevelHandler` performs, without spawning enemies.
 */
using UnityEngine;

public class LevelStartPositionAssign : MonoBehaviour {

	public GameObject flash, position;

	void Start () 
	{
		flash.transform.position = new Vector3(position.transform.position.x, position.transform.position.y, position.transform.position.z);
		flash.transform.eulerAngles = new Vector3(position.transform.eulerAngles.x, position.transform.eulerAngles.y, position.transform.eulerAngles.z);
		
		GameObject.Find ("Canvas").GetComponent<PlayerControls> ().AssignPlayer ();
		
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<v3rdPersonCamera>().enabled = true;
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<v3rdPersonCamera>().AssignPlayer();
		
		// Resets the shared static health, which otherwise keeps its value from the previous
		// scene.
		PlayerReaction.playerHealth = 100;
	}
	

}
