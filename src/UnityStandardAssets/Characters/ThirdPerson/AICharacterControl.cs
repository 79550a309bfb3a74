using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// A police that walks AI_Path in a loop while in game; once the player is detected it chases
    /// the player and, within reach, attacks once a second.
    /// </summary>
    public class AICharacterControl : MonoBehaviour
    {
        public List<Transform> AI_Path = new List<Transform>();
        public int i_AILevel;
        // Set by each attack; PlayerCollisionHandler clears it when that hit lands.
        public bool mb_OnetimeAttackVariable;
        public bool isPlayerDetected;

        NavMeshAgent agent;
        Animator m_Animator;
        Transform trans_Player;
        int iCurrentPathPoint;
        float fAttackTimer;
        float fAttackReach = 1.5f;

        void Awake()
        {
            agent = GetComponent<NavMeshAgent>();
            m_Animator = GetComponent<Animator>();
        }

        void Update()
        {
            if (StaticVariables.mGameState != e_GAME_STATE.InGame)
            {
                agent.Stop();
                return;
            }
            agent.Resume();

            if (isPlayerDetected)
            {
                if (trans_Player == null)
                    trans_Player = GameObject.Find("Player").transform;
                agent.destination = trans_Player.position;

                fAttackTimer += Time.deltaTime;
                if (Vector3.Distance(transform.position, trans_Player.position) <= fAttackReach && fAttackTimer >= 1f)
                {
                    fAttackTimer = 0;
                    m_Animator.SetTrigger("Attack");
                    mb_OnetimeAttackVariable = true;
                }
            }
            else if (AI_Path.Count > 0 && agent.remainingDistance < 0.1f)
            {
                agent.destination = AI_Path[iCurrentPathPoint].position;
                iCurrentPathPoint = (iCurrentPathPoint + 1) % AI_Path.Count;
            }
        }
    }
}
