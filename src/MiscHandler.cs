/*
 * Runs the in-level HUD. Each frame the shared static player health sets the health bar fill. The
 * first time health drops below 10 while still above 0, a rewarded-ad offer appears that restores
 * health. GameOver freezes time and shows the game-over panel with an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MiscHandler : MonoBehaviour
{
    public GameObject gameOver;
    public GameObject healthBar;
    public GameObject objectiveScreen;
    public GameObject noAd;
    bool once;
    public GameObject lowHealthAd;


    // Use this for initialization
    void Start ()
    {
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
    }
	
	// Update is called once per frame
	void Update ()
    {   
        // playerHealth is a float out of 100, so 45 health gives a fill of 0.45.
        healthBar.GetComponent<Image>().fillAmount = PlayerReaction.playerHealth / 100;


        if(PlayerReaction.playerHealth < 10 && PlayerReaction.playerHealth > 0 && once == false)
        {
            once = true;
            lowHealthAd.SetActive(true);
        }


    }


    public void OnWatchAd()
    {
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            Heyzap.HZIncentivizedAd.Show ();
            lowHealthAd.SetActive(false);
            // Adds 30 health right after Show is called, so 5 becomes 35. The offer does not come
            // back, because once stays set.
            PlayerReaction.playerHealth += 30f;

            

        }else
        {
            noAd.SetActive(true);
            lowHealthAd.SetActive(false);
        }
    }



    

    


    public void OnCross()
    {
        lowHealthAd.SetActive(false);
    }



    public void GameOver()
    {
        Time.timeScale = 0;
        gameOver.SetActive(true);
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
    }

    public void OnObjectiveNext()
    {
        objectiveScreen.SetActive(false);

        Heyzap.HZInterstitialAd.Show();
    }

}
