/*
 * Eight seconds after start, turns off this object's `AudioSource` and shows the loading object.
 */
using UnityEngine;

public class Cutscene2Handler : MonoBehaviour {

	public GameObject loading;
	
	void Start()
	{
		Invoke ("Loading", 8f);
	}
	
	void Loading()
	{
		GetComponent<AudioSource>().enabled = false;
		
		loading.SetActive (true);
	}
}
