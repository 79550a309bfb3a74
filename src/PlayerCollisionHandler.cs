/*
 * Handles the player's physical contacts. Police collisions take health, spawn blood and update
 * the health bar. Trigger entries either complete a checkpoint or start a door sequence. A door
 * either plays its open animation directly or first shows a number or lock puzzle. The triggered
 * door is kept in obj_DoorTriggered so OpenDoorAfterAnimation can open it later.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class PlayerCollisionHandler : MonoBehaviour {

    private ThirdPersonUserControl scr_TPSUserControl;
    public bool _lvlClearActivate = false;
    /// <summary>
    /// Assigned in Start, not Awake, so it is null during other objects' Awake.
    /// </summary>
    public static PlayerCollisionHandler instance;
    [HideInInspector]
    public GameObject obj_DoorTriggered;

    private GameObject obj_Blood;

    void Awake()
    {
        scr_TPSUserControl = GetComponent<ThirdPersonUserControl>();
    }

	// Use this for initialization
	void Start () {
        instance = this;
	}

    void OnCollisionEnter(Collision _col)
    {
        if (StaticVariables.b_isShieldActivated)        // Ignore the below code if Player has Shield
            return;

        // The attacker's one-time flag is cleared right away. One attack swing therefore deals
        // damage once until that police AI sets the flag again.
        if(_col.gameObject.tag == "Police" && _col.transform.GetComponentInParent<AICharacterControl>().mb_OnetimeAttackVariable)
        {
            _col.transform.GetComponentInParent<AICharacterControl>().mb_OnetimeAttackVariable = false;
            scr_TPSUserControl.m_GetHit = true;

            // The blood prefab is fetched lazily from GameManager on the first hit.
            if (obj_Blood == null)
                SetBloodParticle();

            if (SoundsHandler.Instance)
                SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Punch);


            var a_WeaponHitVal = _col.transform.GetComponentInParent<ThirdPersonCharacter>().mi_HitLifeVal;       // Sometimes the Weapon Hit Life changes in Polices so need to check all the time.
            // Health is not clamped, so it can go below zero.
            scr_TPSUserControl.m_Character.mi_CurrentHealth -= a_WeaponHitVal;

            var blood_Direction = Quaternion.FromToRotation(Vector3.up, _col.contacts[0].normal);

            Instantiate(obj_Blood, _col.contacts[0].point, blood_Direction);

            // The float cast avoids integer division. For example, 70 / 100 gives 0.7 rather than
            // 0.
            float tmpHlthVal = (float)scr_TPSUserControl.m_Character.mi_CurrentHealth / scr_TPSUserControl.m_Character.mi_InitialHealth;

            UIManager.Instance.UpdatePlayerHealth(tmpHlthVal);
        }
    }

    void OnTriggerEnter(Collider _col)
    {
        // The EndPoint branch is taken only while in game and while _lvlClearActivate is false.
        // Nothing in this class sets that flag.
        if (_col.gameObject.tag == "EndPoint" && StaticVariables.mGameState == e_GAME_STATE.InGame && !_lvlClearActivate)
        {
            LevelManager.instance.OnReachingCheckPoint();
            StaticVariables.iXPOnHit += 75;
            _col.GetComponent<CheckPointScript>().onCollisionCheckPoint();
        }
        else if (_col.gameObject.tag == "Interactable" && StaticVariables.mGameState == e_GAME_STATE.InGame && !StaticVariables.b_isDoorOpenAnimationActivated)
        {
            obj_DoorTriggered = _col.gameObject;

            // The collider is disabled so the same door cannot trigger again.
            _col.enabled = false;
                // A plain door plays the open animation with false. A puzzle door shows its UI and
                // plays it with true. If both puzzle flags are set, the number puzzle wins.
                if ((!obj_DoorTriggered.GetComponent<DoorOpenAnimationHandler>().isNumberGamePlay) && (!obj_DoorTriggered.GetComponent<DoorOpenAnimationHandler>().isLockGamePlay))
                {
                    scr_TPSUserControl.m_Character.DoorOpenAnimation(false);
                }
                else
                {
                    if (obj_DoorTriggered.GetComponent<DoorOpenAnimationHandler>().isNumberGamePlay)
                        UIManager.Instance.ShowNumberGamePlay();
                    else if (obj_DoorTriggered.GetComponent<DoorOpenAnimationHandler>().isLockGamePlay)
                        UIManager.Instance.ShowLockGamePlay();

                    scr_TPSUserControl.m_Character.DoorOpenAnimation(true);
                }
        }
    }

    public void OpenDoorAfterAnimation()
    {
        // Acts on the most recently triggered door, so it needs an Interactable trigger to have
        // happened first.
        obj_DoorTriggered.GetComponent<DoorOpenAnimationHandler>().OpenDoor();
    }

    private void SetBloodParticle()
    {
        obj_Blood = GameManager.Instance.obj_PlayerGetHitParticle;
    }

    public void MakePlayerToDie()
    {
        // Sets health to exactly 0, so the health bar ratio below is 0.
        scr_TPSUserControl.m_Character.mi_CurrentHealth = 0;

        scr_TPSUserControl.m_Character.PlayDeathAnimation();

        float tmpHlthVal = (float)scr_TPSUserControl.m_Character.mi_CurrentHealth / scr_TPSUserControl.m_Character.mi_InitialHealth;

        UIManager.Instance.UpdatePlayerHealth(tmpHlthVal);
    }
}
