/*
 * Handles the in-game menu buttons, pausing by setting `Time.timeScale` to 0. Each scene-changing
 * or resuming branch sets it back to 1 first, since pausing leaves it at 0. `Update` copies the
 * volume slider into `MenuHandler.volumeValue` and the main camera's `AudioSource` every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;
using UnityEngine.SceneManagement;

public class InGameMenuHandler : MonoBehaviour {

	public GameObject pauseMenu, volume;
	public static bool loadLevelScreen = false;
	
	void Awake()
	{
	}
	
	void Start () 
	{
		
	}
	
	void Update () {

		MenuHandler.volumeValue = volume.GetComponent<Slider>().value;
		
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ().volume = MenuHandler.volumeValue;
	}
	
	public void OnButton(string name)
	{
		switch(name)
		{

		case "Pause":
			Time.timeScale = 0;
			
			pauseMenu.SetActive(true);
			HZInterstitialAd.Show();
			break;
			
		case "Main Menu":
			Time.timeScale = 1;
			MenuHandler.backToMenu = true;
			SceneManager.LoadScene("Menu");
			break;
		
		case "Restart":
			Time.timeScale = 1;

	
			HZIncentivizedAd.Show();
			
			// Reloads the "Game" scene at the same `levelIndex`.
			SceneManager.LoadScene("Game");
			break;
			
		case "Resume":
			Time.timeScale = 1;
			pauseMenu.SetActive(false);
			break;
		
		// Advances through levels 1 to 10. Below 10, the index is incremented: the new level goes
		// through "CutScene" if it is 5 or less, otherwise straight to "Game" (for example,
		// finishing level 5 leads to 6 and "Game"). Finishing level 10 returns to "Menu".
		case "Next":
			Time.timeScale = 1;
			loadLevelScreen = true;
			HZIncentivizedAd.Show();
			if(MenuHandler.levelIndex < 10)
			{
				MenuHandler.levelIndex = MenuHandler.levelIndex + 1;
				if(MenuHandler.levelIndex <= 5)
				{
					SceneManager.LoadScene("CutScene");
				}
				else
				{
					SceneManager.LoadScene("Game");
				}
			}
			else
			{
				SceneManager.LoadScene("Menu");
			}
		
			break;
		}
		
	}
	
	
}
