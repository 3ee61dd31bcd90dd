/*
 * Turns joystick and button input into the hero's attacks and a timed speed mode. AssignPlayer
 * finds the hero and its hit colliders by tag and hides them; it must run before Update, which
 * uses them every frame. Punch and Kick enable a hand or foot collider for a short time and ignore
 * repeats until a coroutine clears their flag. Blur mode raises move speed and, while the stick is
 * pushed, shows motion blur and drains the blur bar until it is empty. If the static slowMotion
 * flag is set during blur movement, time runs at half speed for a while.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SWS;
using BehaviorDesigner.Runtime;
using UnityStandardAssets.ImageEffects;

public class PlayerControls : MonoBehaviour
{
    GameObject goku;
    GameObject handCollider1;
    GameObject handCollider2;
    GameObject footCollider;
    public AudioClip hitSound;
    public GameObject cam;
    public GameObject blurBar;
    public GameObject blurButton;
    GameObject blurParticles;
    bool blur;
    public static bool slowMotion = false;
    bool once;
    bool kickBool;
    bool punchBool;
    bool blurBool;
    bool onceBool;
    bool slowOnce;
    public GameObject energyBody;
    public GameObject fireBall;
    public GameObject fireBallPosition;

    public GameObject joystickThumb;
    float xaxis;
    float yaxis;

    public GameObject flashSpeedYes;
    public GameObject flashSpeedNo;
    // Use this for initialization


    public void AssignPlayer()
    {
        goku = GameObject.FindGameObjectWithTag("Player");

        handCollider1 = GameObject.FindGameObjectWithTag("Hand1");
        handCollider2 = GameObject.FindGameObjectWithTag("Hand2");
        footCollider = GameObject.FindGameObjectWithTag("FootHurtPoint");
        blurParticles = GameObject.FindGameObjectWithTag("BlurPatricle");
        handCollider1.SetActive(false);
        handCollider2.SetActive(false);
        footCollider.SetActive(false);
        blurParticles.SetActive(false);


    }

    // Update is called once per frame
    void Update ()
    {
        xaxis = joystickThumb.GetComponent<InvectorJoystick>().xVal;
        yaxis = joystickThumb.GetComponent<InvectorJoystick>().yVal;
        


        if (blur == true)
        {
            // Only a stick push past 0.5 on either axis counts as movement. Smaller pushes turn
            // off the blur effects but leave blur mode on.
            if (yaxis > 0.5f || xaxis > 0.5f || yaxis < -0.5f || xaxis < -0.5f)
            {
                goku.GetComponent<Animator>().SetFloat("Speed", 2);
                cam.GetComponent<MotionBlur>().enabled = true;
                blurParticles.SetActive(true);

                // blurBool allows only one pending drain at a time, so the bar loses 0.1 per
                // second of movement. A full bar therefore lasts about ten seconds.
                if (blurBool == false)
                {
                    blurBool = true;
                    Invoke("ReduceBlurBar", 1f);
                }
            }
            else
            {
                cam.GetComponent<MotionBlur>().enabled = false;
                blurParticles.SetActive(false);
            }
            
        }

        // Setting Time.timeScale to 0.5 also slows WaitForSeconds inside SlowMotionWait. Its 2
        // seconds last about 4 real seconds.
        if(slowMotion == true && slowOnce == false && blurBool == true)
        {
            slowOnce = true;
            Time.timeScale = 0.5f;
            StartCoroutine(SlowMotionWait());
    
        }

        // F and G are keyboard shortcuts for the fireball and blur actions.
        if(Input.GetKeyDown(KeyCode.F))
        {
            FireBall();
        }

        if(Input.GetKeyDown(KeyCode.G))
        {
            BlurMode();
        }



    }


    void FinishBlur()
    {
        blur = false;
        cam.GetComponent<MotionBlur>().enabled = false;

        blurParticles.SetActive(false);
    }

    void ReduceBlurBar()
    {
        blurBar.GetComponent<Image>().fillAmount -= 0.1f;
        blurBool = false;

        // An empty bar only clears the blur flag and effects. extraMoveSpeed stays at the blur
        // value until BlurStop runs.
        if (blurBar.GetComponent<Image>().fillAmount <= 0)
        {
            FinishBlur();
        }
    }

    IEnumerator SlowMotionWait()
    {
        yield return new WaitForSeconds(2f);
        Time.timeScale = 1;
        slowOnce = false;
        slowMotion = false;
    }


    public void BlurMode()
    {
        blur = true;
        // Speed is 15 during blur, and BlurStop sets it back to 2. The Yes and No objects swap to
        // show that the mode is on.
        goku.GetComponent<Invector.vThirdPersonMotor>().extraMoveSpeed = 15;
        flashSpeedYes.SetActive(false);
        flashSpeedNo.SetActive(true);
        
    }


    public void BlurStop()
    {
        cam.GetComponent<MotionBlur>().enabled = false;
        blurParticles.SetActive(false);
        blur = false;
        goku.GetComponent<Invector.vThirdPersonMotor>().extraMoveSpeed = 2;
        flashSpeedYes.SetActive(true);
        flashSpeedNo.SetActive(false);
    }

    public void FireBall()
    {
        energyBody.SetActive(true);
        goku.GetComponent<Animator>().SetTrigger("Fireball");
        StartCoroutine(FireBallWait());

    }

    IEnumerator FireBallWait()
    {
        // The projectile and hit sound come 0.9 seconds after the Fireball trigger, and the energy
        // glow is hidden at the same moment.
        yield return new WaitForSeconds(0.9f);

        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);
        Instantiate(fireBall, fireBallPosition.transform.position, Quaternion.identity);
        energyBody.SetActive(false);
    }


    public void Punch()
    {

        if (punchBool == false)
        {
            punchBool = true;
            // A float in [0, 4] picks the punch. Below 2 uses the first hand, and 2 or more uses
            // the second. For example, 1.3 gives Punching1 and 3.1 gives Punching2.
            float randomNum = Random.Range(0f, 4f);

            if (randomNum >= 0 && randomNum < 2)
            {
                handCollider1.SetActive(true);
                goku.GetComponent<Animator>().SetTrigger("Punching1");
            }
            if (randomNum >= 2 && randomNum <= 4)
            {
                handCollider2.SetActive(true);
                goku.GetComponent<Animator>().SetTrigger("Punching2");
            }

            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);


            StartCoroutine(PunchWait());



        }
    }

    public void Kick()
    {
        if (kickBool == false)
        {
            footCollider.SetActive(true);
            kickBool = true;

            goku.GetComponent<Animator>().SetTrigger("Kicking");

            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(hitSound);

            // The foot collider stays active, and further kicks are ignored, for 1.5 seconds.
            // PunchWait does the same for punches with 0.5 seconds.
            StartCoroutine(KickWait());
        }
    }

    IEnumerator KickWait()
    {
        yield return new WaitForSeconds(1.5f);
        kickBool = false;
        footCollider.SetActive(false);
    }



    IEnumerator PunchWait()
    {
        yield return new WaitForSeconds(0.5f);
        punchBool = false;
        handCollider1.SetActive(false);
        handCollider2.SetActive(false);
    }



}
