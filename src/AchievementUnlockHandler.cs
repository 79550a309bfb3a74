/*
 * Keeps the most recently awakened instance in a static field for other scripts.
 */
using UnityEngine;

public class AchievementUnlockHandler : MonoBehaviour
{
    public static AchievementUnlockHandler myScript;

	void Awake()
    {
        myScript = this;
    }
    public void Check_AchievementUnlock()
    {
        
    }
}
