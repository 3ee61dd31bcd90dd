/*
 * Makes a character react to hits: hand, foot and range-blast triggers each have their own
 * cooldown flag. An accepted hit fires a reaction animation, plays a sound and removes 25 health
 * through `EnemyHealthHandler`, and a coroutine clears the flag one second later. The three kinds
 * are independent, so a punch and a kick landing together deal 50.
 */
using UnityEngine;
using System.Collections;

public class CivilianReaction : MonoBehaviour {
	
	bool punchReact, kickReact, rangeReact;
	public AudioClip hitSound;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Hand1" || other.tag == "Hand2")
		{
			// While the flag is set, further hand contacts within the one-second window are
			// ignored.
			if(!punchReact)
			{
				punchReact = true;
				GetComponent<Animator>().SetTrigger("PunchReaction");
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ().PlayOneShot (hitSound);
				// Requires an `EnemyHealthHandler` on the same object; its `Update` notices when
				// health reaches zero.
				GetComponent<EnemyHealthHandler>().ReduceHealth(25f);
				StartCoroutine(PunchWait());
			}	
		}
		
		if (other.tag == "FootHurtPoint" && !kickReact)
		{
			kickReact = true;
			GetComponent<Animator>().SetTrigger("KickReaction");
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ().PlayOneShot (hitSound);
			GetComponent<EnemyHealthHandler>().ReduceHealth(25f);
			StartCoroutine(KickWait());
		}
		
		if (other.tag == "RangeBlast" && !rangeReact)
		{
			rangeReact = true;
			GetComponent<Animator>().SetTrigger("FireballReaction");
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ().PlayOneShot (hitSound);
			GetComponent<EnemyHealthHandler>().ReduceHealth(25f);
			StartCoroutine(FireballWait());
		}
		
	}
	
	IEnumerator FireballWait()
	{
		yield return new WaitForSeconds(1f);
		rangeReact = false;
	}
	
	IEnumerator PunchWait()
	{
		yield return new WaitForSeconds(1f);
		punchReact = false;
	}
	
	IEnumerator KickWait()
	{
		yield return new WaitForSeconds(1f);
		kickReact = false;
	}
}
