/*
 * Each time it is enabled, hides child 1 of the first N level entries, where N is the stored
 * "Levels Unlocked" count.
 */
using UnityEngine;

public class LevelSelectionHandler : MonoBehaviour {

	public GameObject[] levels;

	void OnEnable()
	{
		for (int i = 0; i < PlayerPrefs.GetInt("Levels Unlocked"); i++)
		{
			levels[i].transform.GetChild(1).gameObject.SetActive(false);
		}
	}

}
