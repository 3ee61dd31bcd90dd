/*
 * Holds the static `targetEnemies` count that `LevelHandler` seeds and `EnemyHealthHandler`
 * decrements. `Start` shows the objective panel, enables only the level object for the one-based
 * `MenuHandler.levelIndex`, and sets the matching objective text. `LevelUnlocker` adds 100 cash
 * and raises the stored "Levels Unlocked" value.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelMasterHandler : MonoBehaviour {

	public GameObject[] levels;
	public static int targetEnemies;
	public GameObject enemyTarget, objective, text;
	public static bool gameOver = false;

	public string[] levelObjectives;
	
	// Use this for initialization
	void Start () 
	{

		objective.SetActive (true);
		LoadNextLevel ();
	}
	
	void LoadNextLevel()
	{
		// The enemy-target display is turned on for every level except 1 and 5.
		if (MenuHandler.levelIndex != 1 && MenuHandler.levelIndex != 5) 
		{
			enemyTarget.SetActive (true);
		}

		// Loops over a fixed ten, so `levels` needs at least ten entries.
		for (int i = 0; i < 10; i++) 
		{
			levels[i].SetActive (false);
		}

		// Level n enables `levels[n-1]` and shows `levelObjectives[n-1]`.
		levels [MenuHandler.levelIndex - 1].SetActive (true);

		text.GetComponent<Text> ().text = levelObjectives [MenuHandler.levelIndex - 1];
	}

	/// <summary>
	/// Finishing level n (1 to 9) raises "Levels Unlocked" to n+1 and never lowers it. For example,
	/// level 3 turns a stored 2 into 4, while a stored 7 stays 7. Level 10 matches no branch and
	/// only earns the cash.
	/// </summary>
	public void LevelUnlocker()
	{
		PlayerPrefs.SetInt("Current Cash", PlayerPrefs.GetInt("Current Cash") + 100);

		if (MenuHandler.levelIndex == 1) 
		{

			if (PlayerPrefs.GetInt ("Levels Unlocked") <= 2) {

				PlayerPrefs.SetInt ("Levels Unlocked", 2);
			}
			
		} else if (MenuHandler.levelIndex == 2) {

			if (PlayerPrefs.GetInt ("Levels Unlocked") <= 3) {
				
				PlayerPrefs.SetInt ("Levels Unlocked", 3);
			}
			
		} else if (MenuHandler.levelIndex == 3) {
			
			if (PlayerPrefs.GetInt ("Levels Unlocked") <= 4) {
				
				PlayerPrefs.SetInt ("Levels Unlocked", 4);
			}
			
		} else if (MenuHandler.levelIndex == 4) {
			
			if (PlayerPrefs.GetInt ("Levels Unlocked") <= 5) {
				
				PlayerPrefs.SetInt ("Levels Unlocked", 5);
			}
			
		} else if (MenuHandler.levelIndex == 5) {
			
			if (PlayerPrefs.GetInt ("Levels Unlocked") <= 6) {
				
				PlayerPrefs.SetInt ("Levels Unlocked", 6);
			}
			
		} else if (MenuHandler.levelIndex == 6) {

			if (PlayerPrefs.GetInt ("Levels Unlocked") <= 7) {
				
				PlayerPrefs.SetInt ("Levels Unlocked", 7);
			}
			
		} else if (MenuHandler.levelIndex == 7) {
			
			if (PlayerPrefs.GetInt ("Levels Unlocked") <= 8) {
				
				PlayerPrefs.SetInt ("Levels Unlocked", 8);
			}
			
		} else if (MenuHandler.levelIndex == 8) {
			
			if (PlayerPrefs.GetInt ("Levels Unlocked") <= 9) {
				
				PlayerPrefs.SetInt ("Levels Unlocked", 9);
			}
			
		} else if (MenuHandler.levelIndex == 9) {
			
			if (PlayerPrefs.GetInt ("Levels Unlocked") <= 10) {
				
				PlayerPrefs.SetInt ("Levels Unlocked", 10);
			}
		}
	}
			
}
