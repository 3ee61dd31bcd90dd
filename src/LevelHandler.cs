/*
 * Sets up a fight level: it moves the player to the start transform, connects controls and camera
 * to it, resets health and spawns each enemy at its paired spawn point. `Update` shows the shared
 * remaining-enemy count. Once that reaches zero, it schedules `Victory` four seconds later to show
 * the win screen and ad, freeze time and unlock the next level.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

public class LevelHandler : MonoBehaviour {

	public GameObject player;
	public Transform playerPosition;
	bool once;
	public GameObject enemyCount, levelWin;
	public int target;
	public GameObject[] enemies, spawnPoints;

	void Start()
	{
		player.transform.position = new Vector3(playerPosition.position.x, playerPosition.position.y, playerPosition.position.z);
		player.transform.eulerAngles = new Vector3(playerPosition.eulerAngles.x, playerPosition.eulerAngles.y, playerPosition.eulerAngles.z);
		
		GameObject.Find ("Canvas").GetComponent<PlayerControls> ().AssignPlayer ();
		
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<v3rdPersonCamera>().enabled = true;
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<v3rdPersonCamera>().AssignPlayer();
		
		PlayerReaction.playerHealth = 100;

		// Seeds the shared counter from the inspector value, which enemy deaths then decrement.
		LevelMasterHandler.targetEnemies = target;

		ActivateEnemies (); 

		Chartboost.cacheInterstitial (CBLocation.Default);
	}

	void ActivateEnemies()
	{
		// Pairs `enemies[i]` with `spawnPoints[i]`, so `spawnPoints` needs at least as many
		// entries as `enemies`.
		for (int i = 0; i < enemies.Length; i++) 
		{
			Instantiate(enemies[i], spawnPoints[i].transform.position, spawnPoints[i].transform.rotation);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		enemyCount.GetComponent<Text> ().text = LevelMasterHandler.targetEnemies.ToString ();

		// `once` makes `Victory` scheduled a single time rather than on every frame while the
		// count stays at or below zero.
		if (!once && LevelMasterHandler.targetEnemies <= 0) 
		{	
			once = true;
			Invoke("Victory", 4f);	
		}
	}

	void Victory()
	{
		levelWin.SetActive (true);
		
		Chartboost.showInterstitial(CBLocation.Default);
		
		Time.timeScale = 0;
		GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelMasterHandler> ().LevelUnlocker ();
	}
				
}
