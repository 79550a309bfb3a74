using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's countdown, shown as mm:ss; it runs only while in game, and at zero the level fails.
/// </summary>
public class GameTimerHandler : MonoBehaviour
{
    public static GameTimerHandler Instance;

    public Text txt_Timer;

    float fTimeLeft;
    bool isTimerUpdate;

    void Awake()
    {
        Instance = this;
    }

    public void UpdateTime(int seconds)
    {
        fTimeLeft = seconds;
        ShowTime();
    }

    public void SetTimerUpdateValues(bool isUpdate)
    {
        isTimerUpdate = isUpdate;
    }

    void Update()
    {
        if (!isTimerUpdate || StaticVariables.mGameState != e_GAME_STATE.InGame)
        {
            return;
        }

        fTimeLeft -= Time.deltaTime;
        if (fTimeLeft <= 0)
        {
            fTimeLeft = 0;
            LevelManager.instance.OnLevelFail();
        }
        ShowTime();
    }

    void ShowTime()
    {
        int seconds = (int)fTimeLeft;
        txt_Timer.text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }
}
