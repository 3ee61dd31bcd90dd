using UnityEngine;

public class SwitchToCar : MonoBehaviour
{
    public GameObject button;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}


    /// <summary>
    /// The button is shown only while the player stands inside this trigger. Leaving the trigger
    /// hides it again.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player"){
            button.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player"){
            button.SetActive(false);
        }
    }
}
