/*
 * Once `EndSplineReached` is called, waits two seconds, then mutes this object's audio and shows
 * loading.
 */
using UnityEngine;

public class Cutscene5Handler : MonoBehaviour {

	public GameObject loading;
	
	public void EndSplineReached()
	{
		Invoke ("Loading", 2f);
	}
	
	void Loading()
	{
		GetComponent<AudioSource>().enabled = false;
		
		loading.SetActive (true);
	}
}
