using UnityEngine;

public class NoAdHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Hides this object after three seconds.
		Invoke ("Disable", 3f);
	}

	void Disable()
	{
		gameObject.SetActive (false);
	}
	
}
