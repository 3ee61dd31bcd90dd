/*
 * Applies the hero's punches, kicks and fireballs to this enemy. Each hit plays its reaction
 * animation and hit sound and takes health through EnemyHealthHandler. Punch, kick and fireball
 * each have a separate flag that a coroutine clears after one second. So different attack types
 * can land together, but the same type cannot land twice within that second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SuperHeroReaction : MonoBehaviour
{
    bool punchReact;
    bool kickReact;
    bool rangeReact;
    public AudioClip hitSound;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        // Both hand tags feed one punch flag, so a hit from either hand blocks the other for the
        // cooldown.
        if (other.tag == "Hand1" || other.tag == "Hand2")
        {
            if (punchReact == false)
            {
                punchReact = true;
                GetComponent<Animator>().SetTrigger("PunchReaction");

                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
                // Every attack type removes 25 here. For example, a punch, a kick and a fireball
                // landing within one second remove 75.
                GetComponent<EnemyHealthHandler>().ReduceHealth(25f);

                StartCoroutine(PunchWait());
            }
        }

        if (other.tag == "FootHurtPoint" && kickReact == false)
        {
            kickReact = true;
            GetComponent<Animator>().SetTrigger("KickReaction");

            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
            GetComponent<EnemyHealthHandler>().ReduceHealth(25f);
            StartCoroutine(KickWait());
        }

        if (other.tag == "RangeBlast" && rangeReact == false)
        {
            rangeReact = true;
            GetComponent<Animator>().SetTrigger("FireballReaction");

            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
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
