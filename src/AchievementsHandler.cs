/*
 * Counts gameplay events in PlayerPrefs and submits achievement IDs 0 to 7 through the external
 * interface handler once a threshold is reached. Awake sets the static Instance and keeps the
 * object across scene loads, so callers share one tracker. Counters persist between sessions, and
 * each call increments and saves before comparing.
 */
using UnityEngine;

public class AchievementsHandler : MonoBehaviour
{
    public static AchievementsHandler Instance;
    string policeDead = "PoliceDead";
    string healthPack = "HealthPack";
    string shieldPack = "shieldPAck";

	void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this);
    }
    public void CheckForAchievement(eACHIEVEMENTS_STATE mAchiID)
    {
        
    }

    public void LevelsBased()
    {
        // Reaching four unlocked levels submits ID 0.
        if (StaticVariables.iUnlockedLevels >= 4)
        {
            UnlockAchievement(0);
        }
    }


    public void OnPoliceDead()
    {
        // GetInt returns 0 for a missing key, so the first call stores 1.
        int val = PlayerPrefs.GetInt(policeDead) + 1;
        PlayerPrefs.SetInt(policeDead, val);
        // Every call past the threshold submits again, e.g. the fifth and sixth deaths both submit
        // ID 1.
        if (val >= 5)
        {
            UnlockAchievement(1);
        }
    }

    public void onPlayerHealthMAx()
    {
        UnlockAchievement(2);
    }

    public void onHealth()
    {
        int val = PlayerPrefs.GetInt(healthPack) + 1;
        PlayerPrefs.SetInt(healthPack, val);
        // The first pickup submits ID 3 and the 35th also submits ID 6.
        if (val >= 1)
        {
            UnlockAchievement(3);
        }

        if (val >= 35)
        {
            UnlockAchievement(6);
        }
    }

    public void onShield()
    {
        int val = PlayerPrefs.GetInt(shieldPack) + 1;
        PlayerPrefs.SetInt(shieldPack, val);
        if (val >= 1)
        {
            UnlockAchievement(4);
        }
        if (val >= 50)
        {
            UnlockAchievement(7);
        }
    }

    public void onPlayerPunchMAx()
    {
        UnlockAchievement(5);
    }

    void UnlockAchievement(int achievementID)
    {
        ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement, achievementID);
    }

}
