/*
 * Lets an enemy pursue and attack the hero while the hero is inside this object's trigger. A
 * living enemy turns to the hero and moves closer until the gap is 2.5 units or less, then makes a
 * single attack with the hurt collider enabled. WaitAfterAttack disables the collider after 0.3
 * seconds and permits the next attack after a further 3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class PlayerDetectionSuperhero : MonoBehaviour
{

    public GameObject enemy;

    GameObject goku;
    public GameObject hurtCollider;

    bool playerDetected;
    bool once;


    // Use this for initialization
    void Start () {
        goku = GameObject.FindGameObjectWithTag("Player");
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (playerDetected == true && enemy.GetComponent<EnemyHealthHandler>().GetHealth() > 0 && enemy.GetComponent<EnemyHealthHandler>().GetDeath() == false)
        {
            enemy.transform.LookAt(goku.transform);
            // Attacks start from 2.5 units away, farther than the other enemy types. The approach
            // speed is also 2.5 units per second, about 0.042 units per frame at 60 fps.
            if (Vector3.Distance(enemy.transform.position, goku.transform.position) > 2.5f)
            {
                enemy.transform.position = Vector3.MoveTowards(enemy.transform.position, goku.transform.position, 2.5f * Time.deltaTime);

                if (enemy.GetComponent<Animator>().GetBool("Walking") == false)
                {
                    enemy.GetComponent<Animator>().SetBool("Walking", true);
                }
            }
            else
            {
                // once gates the attack, so in range the enemy strikes at most once every 3.3
                // seconds.
                if(once == false)
                {
                    Debug.Log("Enemy is attacking the player");
                    once = true;
                    hurtCollider.SetActive(true);
                    enemy.GetComponent<Animator>().SetBool("Walking", false);

                    if (enemy.GetComponent<EnemyHealthHandler>().GetDeath() == false)
                    {
                        enemy.GetComponent<Animator>().SetTrigger("Attacking");
                        StartCoroutine(WaitAfterAttack());
                    }
                }
            }
        }
    }

    IEnumerator WaitAfterAttack()
    {
        yield return new WaitForSeconds(0.3f);
        hurtCollider.SetActive(false);
        yield return new WaitForSeconds(3f);
        once = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            playerDetected = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            playerDetected = false;
            // Exiting the trigger only stops chasing and the walk animation; the current attack
            // cooldown keeps running.
            enemy.GetComponent<Animator>().SetBool("Walking", false);
        }
    }
}
