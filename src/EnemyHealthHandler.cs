/*
 * Tracks a character's health, which starts at 100 and is lowered by `ReduceHealth`. `Update`
 * polls it: on the first frame at or below zero, it decrements the shared
 * `LevelMasterHandler.targetEnemies`, plays the death animation and sound, and disables the
 * capsule collider. Three seconds later it hides the minimap item and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class EnemyHealthHandler : MonoBehaviour {
	
	public float currentHealth = 100;
	bool once, died;
	public AudioClip deathAward;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		 
		// `once` keeps the shared counter from being decremented again while health stays at or
		// below zero.
		if(!once && currentHealth <= 0)
		{
			LevelMasterHandler.targetEnemies--;
			once = true;
			died = true;
			GetComponent<Animator>().SetTrigger("Death");	
			GetComponent<Animator>().SetBool("Died", true);
			// With its collider off, the dying body no longer takes trigger contacts.
			GetComponent<CapsuleCollider>().enabled = false;

			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ().PlayOneShot (deathAward);
			StartCoroutine(DeathWait());
		}
	}

	IEnumerator DeathWait()
	{
		yield return new WaitForSeconds(3f);
		
		GetComponent<bl_MiniMapItem>().HideItem();
		Destroy(gameObject);

	}
	
	public float GetHealth()
	{
		return currentHealth;
	}
	
	public void ReduceHealth(float reduction)
	{
		currentHealth = currentHealth-reduction;
	}
	
	public bool GetDeath()
	{
		return died;
	}
}
