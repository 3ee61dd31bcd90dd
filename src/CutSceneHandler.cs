/*
 * Plays a timed cutscene: the flash object first, then a slow-motion stretch with motion blur,
 * then the loading object. `OnFlashEnd` is a public entry point that hides the injured girl, shows
 * the flash's second child, makes each person clap and stops the flash's spline movement.
 */
using UnityEngine;
using System.Collections;
using FluffyUnderware.Curvy.Controllers;

public class CutSceneHandler : MonoBehaviour {

	public GameObject loading, flash, flashEffect, cam, injuredGirl;
	public GameObject[] people;
	void Start()
	{
		StartCoroutine (Cutscenewait ());
	}

	IEnumerator Cutscenewait()
	{
		flash.SetActive (true);

		yield return new WaitForSeconds(7);
	
		cam.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = true;
		// `WaitForSeconds` uses scaled time, so at 0.5 the following 3.2 s wait lasts about 6.4
		// real seconds.
		Time.timeScale= 0.5f;

		yield return new WaitForSeconds(3.2f);
		// Restores normal speed and turns the blur back off before the final three-second wait.
		Time.timeScale = 1;
		cam.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled = false;
	
		yield return new WaitForSeconds(3);
		GetComponent<AudioSource>().enabled = false;
		loading.SetActive (true);
	}



	public void OnFlashEnd()
	{
	
		injuredGirl.SetActive (false);
		// Assumes the flash object has at least two children.
		flash.transform.GetChild (1).gameObject.SetActive (true);

		for (int i = 0; i < people.Length; i++) {
			people[i].GetComponent<Animator>().SetTrigger("Clap");
		}

		flash.GetComponent<SplineController>().enabled = false;
	}
}
