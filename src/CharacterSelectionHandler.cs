/*
 * Runs a character-select screen that shows one of four models (the `weapons` array) at a time and
 * sells models 1 to 3 for cash kept in `PlayerPrefs`. The flags `c1` to `c4` record which model is
 * on screen, and each handler moves the true flag along. The stored "Cars Unlocked" count acts as
 * a prefix of owned models: a shown model whose index is not below that count hides `nextButton`.
 * Buying raises the count and hides the bought button's children. Pressing "Next" copies the shown
 * index plus one into `MenuHandler.characterIndex` and opens the level screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;

public class CharacterSelectionHandler : MonoBehaviour
{
	private int carNumber;
	public GameObject[] weapons;
	public GameObject levelScreen, mainMenu, loadingScreen, nextButton, notEnoughCash, coins;
	public GameObject[] carsButtons;
	/// <summary>
	/// Exactly one of these is true after `OnEnable`, and it marks the model on screen: `c1` for
	/// `weapons[0]` through `c4` for `weapons[3]`.
	/// </summary>
	bool c1=true, c2, c3, c4;
	public static int gunIndex;
	public AudioClip buttonSound;
	public GameObject bg;

    void OnEnable()
	{
		bg.SetActive (true);

		// Every time the screen opens, it starts again on the first model, whatever was shown
		// before.
		c1 = true;
		c2 = c3 = c4 = false;
		Debug.Log("Number"+PlayerPrefs.GetInt("Cars Unlocked"));

		// Hides the first three children of each of the first N car buttons, where N is the stored
		// unlocked count, so N must not exceed `carsButtons.Length`.
		for (int i = 0; i < PlayerPrefs.GetInt("Cars Unlocked"); i++)
		{
			carsButtons[i].transform.GetChild(0).gameObject.SetActive(false);
			carsButtons[i].transform.GetChild(1).gameObject.SetActive(false);
			carsButtons[i].transform.GetChild(2).gameObject.SetActive(false);

		}

		for (int j = 0; j < weapons.Length; j++)
		{
			weapons[j].SetActive(false);
		}

		// Model 0 never needs buying, so it is shown with `nextButton` enabled to match `c1`.
		weapons [0].SetActive (true);
		nextButton.SetActive (true);

	}

	/// <summary>
	/// Repeats the hiding loop from `OnEnable` so that a count raised by `OnBuy` takes effect on
	/// the open screen.
	/// </summary>
	void UnlockCars()
	{
		for (int i = 0; i < PlayerPrefs.GetInt("Cars Unlocked"); i++)
		{
			carsButtons[i].transform.GetChild(0).gameObject.SetActive(false);
			carsButtons[i].transform.GetChild(1).gameObject.SetActive(false);
			carsButtons[i].transform.GetChild(2).gameObject.SetActive(false);
			
		}
	}

	void Update()
	{
		// Re-reads the cash every frame, so a purchase shows at once.
		coins.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Current Cash").ToString ();
	}

	/// <summary>
	/// The id picks slot 1, 2 or 3 at a price of 500, 800 or 1200, and the count is raised to id+1
	/// but never lowered. For example, with cash 900 and id 2, cash drops to 100 and the count
	/// becomes 3. Since the count is a prefix, buying slot 3 first sets it to 4 and hides the
	/// children of buttons 1 and 2 as well. Any other id, or too little cash, only shows
	/// `notEnoughCash`.
	/// </summary>
	public void OnBuy(int id)
	{
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ().PlayOneShot (buttonSound);
		
		if (id == 1 && PlayerPrefs.GetInt("Current Cash") >= 500)
		{
			nextButton.SetActive (true);
			PlayerPrefs.SetInt("Current Cash", PlayerPrefs.GetInt("Current Cash") - 500);
			if(PlayerPrefs.GetInt("Cars Unlocked") < 2)
			{
				PlayerPrefs.SetInt("Cars Unlocked", 2);
			}

			// This is also covered by `UnlockCars` once the count includes this slot.
			carsButtons[id].transform.GetChild(0).gameObject.SetActive(false);
			carsButtons[id].transform.GetChild(1).gameObject.SetActive(false);
			carsButtons[id].transform.GetChild(2).gameObject.SetActive(false);
			UnlockCars();
		}
		else if(id == 2 && PlayerPrefs.GetInt("Current Cash") >= 800)
		{
			nextButton.SetActive (true);
			PlayerPrefs.SetInt("Current Cash", PlayerPrefs.GetInt("Current Cash") - 800);
			if(PlayerPrefs.GetInt("Cars Unlocked") < 3)
			{
				PlayerPrefs.SetInt("Cars Unlocked", 3);
			}

			carsButtons[id].transform.GetChild(0).gameObject.SetActive(false);
			carsButtons[id].transform.GetChild(1).gameObject.SetActive(false);
			carsButtons[id].transform.GetChild(2).gameObject.SetActive(false);
			UnlockCars();
		}
		else if(id == 3 && PlayerPrefs.GetInt("Current Cash") >= 1200)
		{
			nextButton.SetActive (true);
			PlayerPrefs.SetInt("Current Cash", PlayerPrefs.GetInt("Current Cash") - 1200);
			if(PlayerPrefs.GetInt("Cars Unlocked") < 4)
			{
				PlayerPrefs.SetInt("Cars Unlocked", 4);
			}

			carsButtons[id].transform.GetChild(0).gameObject.SetActive(false);
			carsButtons[id].transform.GetChild(1).gameObject.SetActive(false);
			carsButtons[id].transform.GetChild(2).gameObject.SetActive(false);
			UnlockCars();
		}
		else
		{
			notEnoughCash.SetActive(true);
		}
	}
	
	/// <summary>
	/// Dispatches on the string passed from the UI button, and plays the click sound first for
	/// every case.
	/// </summary>
	public void OnButton(string name)
	{
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ().PlayOneShot (buttonSound);

		switch(name)
		{
			case "Next Car":
			
			// "Next Car" cycles the shown index 0→1→2→3→0. The continue button stays visible only
			// if the new index is below the unlocked count; for example, with a count of 2, moving
			// to index 2 hides it.
			if (c1) {
				weapons [0].SetActive (false);
				weapons [1].SetActive (true);
				if (PlayerPrefs.GetInt ("Cars Unlocked") < 2) {
					nextButton.SetActive (false);
				} else {
					nextButton.SetActive (true);
				}
				c1 = false;
				c2 = true;
			} else if (c2) {
				weapons [1].SetActive (false);
				weapons [2].SetActive (true);
				if (PlayerPrefs.GetInt ("Cars Unlocked") < 3) {
					nextButton.SetActive (false);
				} else {
					nextButton.SetActive (true);
				}
				c2 = false;
				c3 = true;
			} else if (c3) {
				weapons [2].SetActive (false);
				weapons [3].SetActive (true);
				if (PlayerPrefs.GetInt ("Cars Unlocked") < 4) {
					nextButton.SetActive (false);
				} else {
					nextButton.SetActive (true);
				}
				c3 = false;
				c4 = true;
			} else if (c4) {
				weapons [3].SetActive (false);
				weapons [0].SetActive (true);
				// Wrapping back to model 0 always re-enables the button, because that model is
				// always owned.
				nextButton.SetActive (true);
				c4 = false;
				c1 = true;
			}
				break;


		case "Previous Car":

			// "Previous Car" runs the same cycle in reverse (0→3→2→1→0) with the same
			// unlocked-count check.
			if (c1) {
				weapons [0].SetActive (false);
				weapons [3].SetActive (true);
				if (PlayerPrefs.GetInt ("Cars Unlocked") < 4) {
					nextButton.SetActive (false);
				} else {
					nextButton.SetActive (true);
				}
				c1 = false;
				c4 = true;
			} else if (c2) {
				weapons [1].SetActive (false);
				weapons [0].SetActive (true);
				nextButton.SetActive (true);
				c2 = false;
				c1 = true;
			} else if (c3) {
				weapons [2].SetActive (false);
				weapons [1].SetActive (true);
				if (PlayerPrefs.GetInt ("Cars Unlocked") < 2) {
					nextButton.SetActive (false);
				} else {
					nextButton.SetActive (true);
				}
				c3 = false;
				c2 = true;
			} else if (c4) {
				weapons [3].SetActive (false);
				weapons [2].SetActive (true);
				if (PlayerPrefs.GetInt ("Cars Unlocked") < 3) {
					nextButton.SetActive (false);
				} else {
					nextButton.SetActive (true);
				}
				c4 = false;
				c3 = true;
			}
				break;
		
		case "Next":

				HZInterstitialAd.Show ();
				// Sets "First Time" to 2, then maps the true flag to a one-based `characterIndex`
				// (`c1`→1 … `c4`→4).
				PlayerPrefs.SetInt ("First Time", 2);
				if (c1) {
					MenuHandler.characterIndex = 1;
				}
				if (c2) {
					MenuHandler.characterIndex = 2;
				}
				if (c3) {
					MenuHandler.characterIndex = 3;
				}
				if (c4) {
					MenuHandler.characterIndex = 4;
				}
				levelScreen.SetActive (true);
				bg.SetActive (false);
				break;
		
		case "Back":
				// Shows an interstitial, returns to the main menu and disables this screen object.
				HZInterstitialAd.Show ();
				mainMenu.SetActive (true);
				gameObject.SetActive (false);
				break;
				
		}
	}
}
