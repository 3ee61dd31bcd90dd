/*
 * Handles the hero being hit and dying. An enemy hand or foot trigger plays a reaction animation
 * and sound and takes 5 from the static playerHealth, which MiscHandler also reads and raises.
 * When health reaches 0, the death animation plays once and gravity and the collider are turned
 * off. After a delay, MiscHandler.GameOver is called on the object tagged GameController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PlayerReaction : MonoBehaviour
{

    /// <summary>
    /// Because this field is static, it keeps its value across scene loads and is shared by every
    /// instance.
    /// </summary>
    public static float playerHealth = 100;
    public AudioClip hitSound;
    bool once;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (once == false && playerHealth <= 0)
        {
            once = true;
            // At half time scale, the 3 second wait in DeathWait lasts about 6 real seconds.
            Time.timeScale = 0.5f;
            GetComponent<Animator>().SetBool("Dead", true);
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<CapsuleCollider>().enabled = false;
            StartCoroutine(DeathWait());
        }
    }

    IEnumerator DeathWait()
    {
        yield return new WaitForSeconds(3f);
        GameObject.FindGameObjectWithTag("GameController").GetComponent<MiscHandler>().GameOver();
    }


    public void RecieveDamage()
    {
        // From full health, 20 hits bring health to 0. After 19 hits it is 5, which brings up
        // MiscHandler's low-health offer.
        playerHealth -= 5;
    }

    private void OnTriggerEnter(Collider other)
    {
       if(other.tag == "EnemyHand")
        {
            Debug.Log("Hit by Enemy Hand");
            GetComponent<Animator>().SetTrigger("PunchReaction");
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
            RecieveDamage();
            StartCoroutine(PunchWait());
        }
        if (other.tag == "EnemyFoot")
        {
            Debug.Log("Hit by Enemy Foot");
            GetComponent<Animator>().SetTrigger("KickReaction");
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
            RecieveDamage();
            StartCoroutine(KickWait());
        }
    }

    IEnumerator PunchWait()
    {
        yield return new WaitForSeconds(0.3f);
        GetComponent<Animator>().SetBool("PunchReaction", false);
    }

    IEnumerator KickWait()
    {
        yield return new WaitForSeconds(0.3f);
        GetComponent<Animator>().SetBool("KickReaction", false);
    }



}
