/*
 * Activates the cutscene for the one-based `MenuHandler.levelIndex`, so level 1 shows
 * `cutScenes[0]`.
 */
using UnityEngine;

public class CutsceneActivator : MonoBehaviour {
	
	public GameObject[] cutScenes;
	
	void Start()
	{
		cutScenes [MenuHandler.levelIndex-1].SetActive (true);
	}
}
