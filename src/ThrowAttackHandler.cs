/*
 * Sends a spawned fireball along the spawn point's facing at the set speed. It is destroyed when
 * it enters an enemy trigger, or after six seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThrowAttackHandler : MonoBehaviour
{
    GameObject throwTransform;
    public float speed;
    // Use this for initialization
    void Start ()
    {
        throwTransform = GameObject.FindGameObjectWithTag("FireballSpawnPoint");
        // The direction is read only once, at spawn, so turning the spawn point later does not
        // change the fireball's path.
        GetComponent<Rigidbody>().velocity = throwTransform.transform.forward * speed;
        StartCoroutine(Destruction());
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Enemy")
        {
            GetComponent<SphereCollider>().enabled = false;
            Destroy(this.gameObject);
        }
    }

    IEnumerator Destruction()
    {
        yield return new WaitForSeconds(6f);
        Destroy(this.gameObject);
    }
}
