/*
 * Runs a level's checkpoint sequence and police spawning. On enable it moves the Player to the
 * start point, starts the game timer, and activates the first checkpoint. Each EnableCheckPoint
 * call raises PoliceCreatePoint by one and hides the previous checkpoint marker. It then points
 * LookAtReachPoint at the current marker, loads that checkpoint's kill quota into
 * StaticVariables.iPoliceToKill, and spawns each PoliceData entry whose create order equals the
 * new count.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.Characters.ThirdPerson;

public class LevelData : MonoBehaviour {

    public Transform trans_CharacterPoint;
    public float mf_GameTime;
    /// <summary>
    /// Visited in array order; i_CurrentCheckPoint indexes the checkpoint the player is working
    /// toward.
    /// </summary>
    public CheckPointsData[] CheckPoints;
    public int i_CurrentCheckPoint;

    public int iTotalCheckPoint = 0;

    LookAtReachPoint scr_LookAt;

    public PoliceData[] listOfPolice;

    /// <summary>
    /// Counts EnableCheckPoint calls. The first call makes it 1, which matches PoliceData's default
    /// iPoliceCreateOrder of 1.
    /// </summary>
    int PoliceCreatePoint = 0;
    List<GameObject> _tempPoliceList = new List<GameObject>();

    void OnEnable()
    {
        //Find the total no. of checkpoints and store it as available one.
        iTotalCheckPoint = CheckPoints.Length;

        StaticVariables.iPoliceToKill = CheckPoints[i_CurrentCheckPoint].PoliceToKill;
        EnableCheckPoint();

        // The time is truncated to whole seconds, so 90.7 becomes 90.
        GameTimerHandler.Instance.UpdateTime((int)mf_GameTime);

        GameTimerHandler.Instance.SetTimerUpdateValues(true);

        // Set the Player Position and Rotation based on the Values provided in the TrnasformPoint
        GameObject.Find("Player").transform.position = trans_CharacterPoint.position;
        GameObject.Find("Player").transform.rotation = trans_CharacterPoint.rotation;
    }

    public void EnableCheckPoint()
    {
        PoliceCreatePoint++;
        if (scr_LookAt == null)
        {
            scr_LookAt = FindObjectOfType<LookAtReachPoint>();
        }
        // need to disable the checkpoint that has been reached already which is i_Current -1 
        if (i_CurrentCheckPoint != 0)
        {
            // Needs i_CurrentCheckPoint above 0, because the checkpoint just reached sits one
            // index back.
            CheckPoints[i_CurrentCheckPoint - 1].ChekcPoint.SetActive(false);
        }

        //Making the reach point to the first element and assigin it object reachTransform
        if (scr_LookAt)
            scr_LookAt.Target = CheckPoints[i_CurrentCheckPoint].ChekcPoint.transform;

        //Settting the current ckecpoint creation priority
        StaticVariables.iPoliceToKill = CheckPoints[i_CurrentCheckPoint].PoliceToKill;

        // A checkpoint whose quota is already 0 is shown immediately and the index moves on.
        // Example: PoliceToKill 0 at index 0 activates that marker and sets i_CurrentCheckPoint to
        // 1.
        OnKillingPolice();

        setPoliceBasedOnPos();
    }

    public void OnKillingPolice()
    {
        // Only reads the shared count and never decrements it.
        if(StaticVariables.iPoliceToKill == 0)
        {
            CheckPoints[i_CurrentCheckPoint].ChekcPoint.SetActive(true);
            i_CurrentCheckPoint++;
        }
    }

    void setPoliceBasedOnPos()
    {
        GameObject tmpResource = null;
        foreach (PoliceData tmpData in listOfPolice)
        {
            // Several entries can share an order, and all of them spawn in the same call.
            if (tmpData.iPoliceCreateOrder != PoliceCreatePoint)
                continue;

            // isHeadPolice wins if both flags are set, and such an entry then takes the
            // non-patrolling setup below.
            if (tmpData.isHeadPolice)
            {
                tmpResource = LevelManager.instance.obj_HeadPolice;
            }
            else if (tmpData.isPatrollingPolice)
            {
                tmpResource = LevelManager.instance.obj_PatrollingPolice;
            }
            else
            {
                tmpResource = LevelManager.instance.obj_NormalPolice;
            }

            GameObject obj = Instantiate(tmpResource, tmpData.obj_CreatePos.transform.position, tmpData.obj_CreatePos.transform.rotation);
            
            if (tmpData.isPatrollingPolice)
            {
                AI_PatrollingScript tmpScr = obj.GetComponent<AI_PatrollingScript>();
                tmpScr.mtStartPos = tmpData.obj_CreatePos.transform;
                // Needs at least one entry in patrollingPos, because the first entry is the end
                // point.
                tmpScr.mtEndPos = tmpData.patrollingPos[0];

                foreach(Transform tmp in tmpData.patrollingPos)
                {
                    tmpScr.PatrolingLIst.Add(tmp);
                }
            }
            else
            {
                // Non-patrolling prefabs must carry AICharacterControl and ThirdPersonCharacter.
                AICharacterControl tmpScr = obj.GetComponent<AICharacterControl>();
                foreach (Transform tmp in tmpData.patrollingPos)
                {
                    tmpScr.AI_Path.Add(tmp);
                }
                tmpScr.i_AILevel = tmpData.iLevel;
                obj.GetComponent<ThirdPersonCharacter>().mWeapon = tmpData.isWeaponEnabled;
                
            }
            
        }
    }
}

/// <summary>
/// One police spawn as set in the Inspector. It holds the spawn transform, the wave it belongs to
/// (iPoliceCreateOrder), its type flags, its AI level, and its path points.
/// </summary>
[System.Serializable]
public class PoliceData
{
    public bool isWeaponEnabled;
    public int iLevel = 1;
    public int iPoliceCreateOrder = 1;
    public bool isHeadPolice = false;
    public bool isPatrollingPolice = false;
    public GameObject obj_CreatePos;
    public List<Transform> patrollingPos = new List<Transform>(); 
}

/// <summary>
/// Pairs a checkpoint marker object with the number of police to defeat before it appears.
/// </summary>
[System.Serializable]
public class CheckPointsData
{
    public int PoliceToKill;
    public GameObject ChekcPoint;
}
