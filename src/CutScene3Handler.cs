/*
 * Five seconds after start, turns off this object's `AudioSource` and shows the loading object.
 */
using UnityEngine;

public class CutScene3Handler : MonoBehaviour {

	public GameObject loading;

	void Start()
	{
		Invoke ("Loading", 5f);
	}

	void Loading()
	{
		GetComponent<AudioSource>().enabled = false;

		loading.SetActive (true);
	}

}
