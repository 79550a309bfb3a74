/*
 * Animates a prisoner. While idle, a coroutine picks a random idle pose every two seconds. In a
 * menu, it switches between a weapon pose and a plain idle pose depending on the selected weapon.
 * SetRunAnimation ends both behaviours and sends the NavMeshAgent to _runPoint.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class PrisonerAnimationHandler : MonoBehaviour {

    [SerializeField]
    private Animator _anim;
    public bool isMenu = false;
    private bool isWeapon = false;
    public Transform _runPoint;

    private bool isStartRun = false;

    public NavMeshAgent agent { get; private set; }

    void OnEnable()
    {
        if (_anim == null)
            _anim = GetComponent<Animator>();
        if (isMenu)
        {
            SetIdleWeaponAnimation();
        }

        StartCoroutine(UpdateAnimation());
    }

    IEnumerator UpdateAnimation()
    {
        if (isStartRun)
            yield break;

        // The integer Range excludes its upper bound, so IdleVal is between 0 and 8.
        int randomVal = Random.Range(0, 9);
        _anim.SetInteger("IdleVal", randomVal);

        yield return new WaitForSeconds(2f);

        // The coroutine restarts itself every two seconds until isStartRun becomes true.
        StartCoroutine(UpdateAnimation());
    }

    public void SetIdleWeaponAnimation()
    {
        if (isStartRun)
            return;

        // -1 means no weapon is selected, and outside a menu the plain idle pose always applies.
        if (StaticVariables.iSelectedWeapon != -1 && isMenu)
        {
            // The isWeapon guard fires each trigger only when the pose actually changes.
            if (!isWeapon)
            {
                isWeapon = true;
                _anim.SetTrigger("Weapon");
            }
        }
        else
        {
            if (isWeapon)
            {
                isWeapon = false;
                _anim.SetTrigger("Idle");
            }
        }
    }

    void OnDisable()
    {
        // The flag is cleared so the next enable can fire the Weapon trigger again.
        isWeapon = false;
    }

    public void SetRunAnimation()
    {
        if (_runPoint != null)
        {
            isStartRun = true;
            _anim.SetTrigger("Run");

            // Requires a NavMeshAgent on this object.
            agent = GetComponent<NavMeshAgent>();
            agent.updatePosition = true;
            agent.destination = _runPoint.position;
        }
    }

    void Update()
    {
    }

    private void RotateTowards(Transform target)
    {
        Vector3 direction = (target.position - transform.position).normalized;
        Quaternion lookRotation = Quaternion.LookRotation(direction);
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 10f);
    }

}
