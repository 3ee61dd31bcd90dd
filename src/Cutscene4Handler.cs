/*
 * Six seconds after start, turns off this object's `AudioSource` and shows the loading object.
 */
using UnityEngine;

public class Cutscene4Handler : MonoBehaviour {

	public GameObject loading;
	
	void Start()
	{
		Invoke ("Loading", 6f);
	}
	
	void Loading()
	{
		GetComponent<AudioSource>().enabled = false;
		
		loading.SetActive (true);
	}
}
