/*
 * Acts as a finish zone: when the "Player"-tagged collider enters, it shows `rescueOnBack` and the
 * win screen. It then shows the Chartboost interstitial cached in `Start`, freezes time and calls
 * `LevelUnlocker` on the GameController.
 */
using UnityEngine;
using ChartboostSDK;

public class Level1Finish : MonoBehaviour {

	public GameObject levelWin, rescueOnBack;
	void Start()
	{
		Chartboost.cacheInterstitial (CBLocation.Default);

	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") 
		{
			rescueOnBack.SetActive(true);
			levelWin.SetActive (true);
			Chartboost.showInterstitial(CBLocation.Default);
			// Freezes play under the win screen; the menu's "Next" button sets the scale back to
			// 1.
			Time.timeScale = 0;
			GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelMasterHandler> ().LevelUnlocker ();
		}
	}
}
