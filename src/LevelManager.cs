using UnityEngine;

/// <summary>
/// Runs the level: it is in play from the scene's start, complete once the last checkpoint is
/// reached, and failed when the time runs out or the player dies.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    public GameObject obj_HeadPolice, obj_PatrollingPolice, obj_NormalPolice;

    LevelData scr_LevelData;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        StaticVariables.mGameState = e_GAME_STATE.InGame;
        StaticVariables.b_isDoorOpenAnimationActivated = false;
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.GamePlay);
        }
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.GamePlay);
    }

    public void OnLevelFail()
    {
        StaticVariables.mGameState = e_GAME_STATE.LevelFail;
        GameTimerHandler.Instance.SetTimerUpdateValues(false);
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelFail);
        }
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelFailed);
    }

    public void OnReachingCheckPoint()
    {
        if (scr_LevelData == null)
        {
            scr_LevelData = FindObjectOfType<LevelData>();
        }

        if (scr_LevelData.i_CurrentCheckPoint < scr_LevelData.iTotalCheckPoint)
        {
            scr_LevelData.EnableCheckPoint();
            return;
        }

        StaticVariables.mGameState = e_GAME_STATE.LevelComplete;
        GameTimerHandler.Instance.SetTimerUpdateValues(false);
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelComplete);
        }
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelComplete);

        // The next level opens, up to the last one; a replayed level opens nothing new.
        if (StaticVariables.iSelectedLevel + 1 > StaticVariables.iUnlockedLevels)
        {
            StaticVariables.iUnlockedLevels = Mathf.Min(StaticVariables.iSelectedLevel + 1, StaticVariables.iTotalLevels);
        }

        if (AchievementsHandler.Instance)
        {
            AchievementsHandler.Instance.LevelsBased();
        }
    }
}
