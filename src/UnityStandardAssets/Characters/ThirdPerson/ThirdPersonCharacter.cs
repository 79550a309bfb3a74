using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// The player's and the police's character: health, the damage of its hit, and the door and
    /// death animations.
    /// </summary>
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public bool mWeapon;
        public int mi_HitLifeVal;
        public int mi_InitialHealth = 100;
        public int mi_CurrentHealth;

        Animator m_Animator;

        void Awake()
        {
            m_Animator = GetComponent<Animator>();
            mi_CurrentHealth = mi_InitialHealth;
        }

        /// <summary>
        /// A plain door opens once the animation has played; a puzzle door waits for its puzzle,
        /// which opens it through UIManager.SetDoorOpen.
        /// </summary>
        public void DoorOpenAnimation(bool isPuzzleDoor)
        {
            StaticVariables.b_isDoorOpenAnimationActivated = true;
            m_Animator.SetTrigger("DoorOpen");
            if (!isPuzzleDoor)
            {
                // Stands for the animation's end event, one second in.
                Invoke("OnDoorOpenAnimationEnd", 1f);
            }
        }

        void OnDoorOpenAnimationEnd()
        {
            PlayerCollisionHandler.instance.OpenDoorAfterAnimation();
        }

        public void PlayDeathAnimation()
        {
            m_Animator.SetTrigger("Death");
            if (SoundsHandler.Instance)
            {
                SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Death);
            }
            LevelManager.instance.OnLevelFail();
        }
    }
}
