using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game screen: the health bar and the two door puzzles.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public Image img_HealthBar;
    public NumberGameController scr_NumberGame;
    public LockGameController scr_LockGame;

    void Awake()
    {
        Instance = this;
    }

    public void UpdatePlayerHealth(float val)
    {
        img_HealthBar.fillAmount = val;
    }

    public void ShowNumberGamePlay()
    {
        StaticVariables.mGameState = e_GAME_STATE.NumberGame;
        scr_NumberGame.gameObject.SetActive(true);
    }

    public void ShowLockGamePlay()
    {
        StaticVariables.mGameState = e_GAME_STATE.LockGame;
        scr_LockGame.gameObject.SetActive(true);
    }

    /// <summary>
    /// Called by either puzzle once solved: play goes on and the door opens.
    /// </summary>
    public void SetDoorOpen()
    {
        StaticVariables.mGameState = e_GAME_STATE.InGame;
        PlayerCollisionHandler.instance.OpenDoorAfterAnimation();
    }
}
