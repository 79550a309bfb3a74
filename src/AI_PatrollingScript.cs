/*
 * Moves a NavMesh guard around a looped list of waypoints and switches its Animator between
 * walking, alert and firing. OnEnable caches the agent, the Animator and the "AITargetShoot"
 * transform. Start launches a self-restarting Movement coroutine. While mbAlive is set, Update
 * pauses the agent outside InGame and turns the guard toward that target when MbAlert is set.
 * MbAlert is shared state: TriggerDitectionFOrEYE sets it and then calls AlertFunction, and it
 * gates rotation, the fire animation and ChangeAniamtion. ShootPLAyer spawns a short muzzle effect
 * and a physics bullet aimed at the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine;
using UnityEngine.AI;

public class AI_PatrollingScript : MonoBehaviour
{
    public List<Transform> PatrolingLIst = new List<Transform>();
    int PosnO = 1;

    NavMeshAgent agent;
    public bool MbAlert = false;
    public bool mbNearAlert = false;

    public Transform mtStartPos;
    public Transform mtEndPos;
    public float mfPatrollingDelay;
    private Animator Myanimator;
    public bool mbAlive = false;

    public GameObject _goEyeObj;

    public GameObject _bulletShot;
    public GameObject _goBulletPrefab;
    public Transform T_aiTarget;

    bool MbReached = false;
    /// <summary>
    /// Index of the next waypoint to hand to the agent; it wraps to 0 after the last entry.
    /// </summary>
    int iCurrentPatrollingPoint;
    int miBulletNo;
    GameObject bulletShot;
    GameObject NewBullet;
    public GameObject BulletPosition;
    /// <summary>
    /// Tween value that AlertTimerSet drives from its current value down to 0 through getvalFloat.
    /// </summary>
    float mfVal = 1;
    public float mfDealyForDitect = 0;
    void OnEnable()
    {
        agent = GetComponent<NavMeshAgent>();
        Myanimator = GetComponent<Animator>();
        T_aiTarget = GameObject.Find("AITargetShoot").transform;
        mbAlive = true;
    }

    void Start()
    {
        // Delays the first patrol step by a random 0.5 to 2 seconds.
        float RandomTiming = Random.Range(0.5f, 2.0f);
        StartCoroutine(Movement(RandomTiming));
        mbAlive = true;
    }

    void Update()
    {
        if (!mbAlive)
            return;
        AnimatorController();
        SmoothRotation();
    }

    /// <summary>
    /// A new destination is given only once the agent is within 0.1 units of the current one, and
    /// PatrolingLIst must hold at least one point. With three points the index runs 0, 1, 2, 0.
    /// </summary>
    IEnumerator Movement(float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        if (agent.remainingDistance < 0.1f)
        {
            agent.destination = PatrolingLIst[iCurrentPatrollingPoint].position;
            iCurrentPatrollingPoint++;
            if (iCurrentPatrollingPoint >= PatrolingLIst.Count)
            {
                iCurrentPatrollingPoint = 0;
            }
        }
        yield return new WaitForSeconds(mfPatrollingDelay);
        // Each pass waits mfPatrollingDelay and then starts a fresh copy of itself with no initial
        // delay, so the check repeats for as long as the object runs coroutines.
        StartCoroutine(Movement());
    }
    public void AlertFunction()
    {
        if (!mbAlive)
            return;
        if (MbAlert)
        {
            Myanimator.SetBool("Fire", true);
            agent.speed = 0.0f;
        }
    }
    public void SetAlert()
    {
        _goEyeObj.SetActive(false);
        Myanimator.SetBool("Alert", true);
        agent.speed = 0.0f;
    }
    /// <summary>
    /// Unlike AlertFunction, this skips the mbAlive check and also clears the Alert bool that
    /// SetAlert raises.
    /// </summary>
    public void FireFunction()
    {
        if (MbAlert)
        {
            Myanimator.SetBool("Fire", true);
            Myanimator.SetBool("Alert", false);
            agent.speed = 0.0f;
        }
    }

    /// <summary>
    /// Undoes the alert: clears MbAlert, restores speed 1 and returns the Animator to walking.
    /// </summary>
    void ShootMAkeFalse()
    {
        MbAlert = false;
        agent.speed = 1f;
        Myanimator.SetTrigger("Walk");
        Myanimator.SetBool("Fire", false);

    }

    /// <summary>
    /// Uses MbReached so that each trigger fires once when the agent crosses the 0.3 unit
    /// threshold, not on every frame.
    /// </summary>
    void ChangeAniamtion()
    {
        if (MbAlert)
            return;

        if (agent.remainingDistance <= 0.3f && !MbReached)
        {
            MbReached = true;
            Myanimator.SetTrigger("Idle");
        }
        else if (agent.remainingDistance > 0.3f && MbReached)
        {
            MbReached = false;
            Myanimator.SetTrigger("Walk");
        }
    }

    public void ShootPLAyer()
    {
        if (StaticVariables.mGameState == e_GAME_STATE.InGame)
        {
            bulletShot = Instantiate(_bulletShot, BulletPosition.transform.position, Quaternion.identity);
            bulletShot.GetComponent<ParticleSystem>().Play();
            // The muzzle effect lives 0.2 seconds. The bullet gets a 0.05 impulse along the unit
            // direction to the target and lives 2 seconds unless it collides first.
            Destroy(bulletShot, 0.2f);

            NewBullet = Instantiate(_goBulletPrefab, BulletPosition.transform.position, Quaternion.identity);
            NewBullet.GetComponent<Rigidbody>().AddForce((T_aiTarget.position - BulletPosition.transform.position).normalized * 0.05f, ForceMode.Impulse);
            Destroy(NewBullet, 2.0f);
        }
    }

    void SmoothRotation()
    {

        if (MbAlert)
        {
            Quaternion rotation = Quaternion.LookRotation(T_aiTarget.position - transform.position);
            // Keeps only the yaw so the guard turns without tilting.
            rotation = Quaternion.Euler(0, rotation.eulerAngles.y, 0);
            // The blend factor is 25 × deltaTime. At 60 fps that is about 0.42 of the remaining
            // angle per frame. At 25 fps or slower it reaches 1, so the guard snaps straight to
            // the target.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 25 * Time.deltaTime);
        }
    }
    IEnumerator BulletHitAnimation()
    {
        yield return new WaitForSeconds(1.0f);
        Myanimator.SetBool("Fire", false);
        Myanimator.SetTrigger("HIt");
        MbAlert = true;
        yield return new WaitForSeconds(1.0f);
        Myanimator.SetBool("Fire", true);
    }


    public void AlertTimerSet()
    {
        // Returns if any iTween component is already on this object, so a second tween is not
        // stacked.
        if (gameObject.GetComponent<iTween>())
            return;
        iTween.ValueTo(gameObject, iTween.Hash("from", mfVal,
                                            "to", 0,
                                            "time", mfDealyForDitect,
                                            "easetype", iTween.EaseType.linear,
                                            "onupdate", "getvalFloat",
                                            "onupdatetarget", gameObject));
    }
    /// <summary>
    /// iTween calls this by name on every update with the current tweened value.
    /// </summary>
    private void getvalFloat(float val)
    {
        mfVal = val;
    }

    void AnimatorController()
    {
        // Nothing is stopped or resumed when no Animator was found.
        if (Myanimator)
        {
            if (StaticVariables.mGameState != e_GAME_STATE.InGame)
            {
                agent.Stop();
                return;
            }
            else
            {
                agent.Resume();
            }
        }
    }

    public void ResetOnVideoRetrive()
    {
        ShootMAkeFalse();
        // Restores the white eye tint at the same alpha TriggerDitectionFOrEYE keeps when it turns
        // the eye red.
        _goEyeObj.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1f, 1f, 1f, 0.13725491f));
    }
}
