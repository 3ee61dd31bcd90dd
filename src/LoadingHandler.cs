/*
 * Starts loading "Game" asynchronously in `Start` while holding back activation. After four
 * seconds it allows activation and sets the static `gameLoaded`. The scene switches only when the
 * load has finished and the wait has passed, so the loading screen lasts at least four seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadingHandler : MonoBehaviour {
	public static bool gameLoaded = false;
	AsyncOperation async;
	void Start () 
	{

		async = SceneManager.LoadSceneAsync("Game");
        async.allowSceneActivation = false;

        StartCoroutine(LoadWait());
	}

    IEnumerator LoadWait()
    {
        yield return new WaitForSeconds(4f);
        async.allowSceneActivation = true;
		gameLoaded = true;
    }


	void Update () {
		
	}
}
