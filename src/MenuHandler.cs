/*
 * Drives the main menu. Buttons are routed by name to show or hide panels, open store pages, quit,
 * or start a level. Each frame the volume slider is copied into the audio source of whichever menu
 * screen is active. Menu choices are kept in static fields (levelIndex, survivalMode,
 * volumeValue), which keep their values when a new scene loads. Ad calls are mixed in: a rewarded
 * ad is fetched on enable, and interstitials are shown on some level and back buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuHandler : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject exitScreen;
    public GameObject levelScreen;
    public GameObject loading;
    public static int levelIndex = 1;
    public static bool survivalMode;
    public GameObject settings;
    public static float volumeValue;
    public GameObject volumeSlider;
    public GameObject musicSlider;
    public AudioClip buttonSound;
    bool once;
    public GameObject characterScreen;
    public static int characterIndex;
    public static bool backToMenu;
    public GameObject chBG;

    static Dictionary<string, int> gl;

    void OnEnable()
    {
        // Starts the ad SDK and prefetches a rewarded ad each time the menu is enabled.
        // MiscHandler.OnWatchAd later checks whether that ad is available before showing it.
        Heyzap.HeyzapAds.Start( "YOUR_HEYZAP_PUBLISHER_ID",Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        Heyzap.HZIncentivizedAd.Fetch();
        
    }
    
    // Use this for initialization
    void Start()
    {
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
    }

    // Update is called once per frame
    void Update()
    {
        // The slider is read every frame, so volumeValue follows it without a change event. Only
        // the audio source of the screen that is currently active receives the value.
        volumeValue = volumeSlider.GetComponent<Slider>().value;
        if(mainMenu.activeSelf == true)
        {
            GameObject.FindGameObjectWithTag("MainMenu").GetComponent<AudioSource>().volume = volumeValue;
        }

        if (characterScreen.activeSelf == true)
        {
            GameObject.Find("Character Selection").GetComponent<AudioSource>().volume = volumeValue;
        }


            // Reacts to the loading flag once. The first time LoadingHandler.gameLoaded is seen
            // set, it is cleared. After that, once stops this instance from clearing it again.
            if (LoadingHandler.gameLoaded == true && once == false)
        {
            once = true;
            LoadingHandler.gameLoaded = false;
        }
    }

    public void OnLevelButton(int number)
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(buttonSound);
        survivalMode = false;
        levelIndex = number;
        // Levels 1 to 5 go through the CutScene scene, while 6 and above only switch on the
        // loading panel. For example, 3 loads CutScene and 7 only activates loading.
        if (levelIndex < 6)
        {
            SceneManager.LoadScene("CutScene");
        }
        else
        {
            loading.SetActive(true);
        }

        Heyzap.HZInterstitialAd.Show();



    }
    
    public void OnButton(string name)
    {
        mainMenu.GetComponent<AudioSource>().PlayOneShot(buttonSound);
        // Each case matches the name a button passes in. An unknown name only plays the click
        // sound.
        switch (name)
        {
            case "Play":
                characterScreen.SetActive(true);
                mainMenu.SetActive(false);
                break;

            case "Exit":

                exitScreen.SetActive(true);
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
                break;

            case "Settings":
                
                settings.SetActive(true);
                break;

            case "Cross":
                settings.SetActive(false);
                break;

            case "Rate Us":

                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.hero");
                break;

            case "More Apps":

                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                break;

            case "Parking":

                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.parking");
                break;

            case "Cars":

                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cars");
                break;

            case "Goku":

                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.battle");
                break;

            case "Yes":
                Application.Quit();
                break;

            case "Survive":
                survivalMode = true;
                // Survival mode uses level index 11 and goes straight to the loading panel with no
                // cutscene.
                levelIndex = 11;
                loading.SetActive(true);
                levelScreen.SetActive(false);
                break;

            case "No":
                exitScreen.SetActive(false);
                break;

            case "Level Back":
                characterScreen.SetActive(true);
                levelScreen.SetActive(false);
                chBG.SetActive(true);
                Heyzap.HZInterstitialAd.Show();
                break;

            case "LevelNext":
                loading.SetActive(true);
                levelScreen.SetActive(false);
                break;

            case "Reset":
                // Restores the defaults: music at half and volume at full. Update copies the new
                // volume into volumeValue on the next frame.
                musicSlider.GetComponent<Slider>().value = 0.5f;
                volumeSlider.GetComponent<Slider>().value = 1;
                break;
            

        }
    }

 
}
