using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// The player's control; a hit sets m_GetHit and the next frame plays the hit animation, or
    /// the death once a hit has taken the health to 0 or below.
    /// </summary>
    public class ThirdPersonUserControl : MonoBehaviour
    {
        public bool m_GetHit;
        public ThirdPersonCharacter m_Character;

        Animator m_Animator;
        bool m_Dead;

        void Awake()
        {
            m_Character = GetComponent<ThirdPersonCharacter>();
            m_Animator = GetComponent<Animator>();
        }

        void Update()
        {
            if (m_GetHit)
            {
                m_Animator.SetTrigger("Hit");
                m_GetHit = false;
                if (m_Character.mi_CurrentHealth <= 0 && !m_Dead)
                {
                    m_Dead = true;
                    PlayerCollisionHandler.instance.MakePlayerToDie();
                }
            }
        }
    }
}
