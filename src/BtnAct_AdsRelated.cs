/*
 * Button callbacks for sign-in, achievement and leaderboard screens, more games, social links and
 * sharing, each forwarding to another handler.
 */
using UnityEngine;
using TelbeVio;

public class BtnAct_AdsRelated : MonoBehaviour
{

    public static BtnAct_AdsRelated myScript;

	void Awake() {
        myScript = this;
    }
    void Start()
    {
        
    }

    public void Call_Authenticate() {
        // The authenticate, achievements and leaderboard buttons differ only in the SignInType
        // they pass.
        GooglePlayGamesHandler.Instance.SignIn(GooglePlayGamesHandler.SignInType.NONE);
        
    }

    public void Call_MoreGames() {
        // The null check skips the call when no ads manager instance is registered.
        if (MyAdsManager.myScript != null)
            MyAdsManager.myScript.Check_MoreGamesLink();
    }

    public void Call_FBLike() {
        // Opens a fixed external page in the browser.
        Application.OpenURL("https://www.facebook.com/examplestudiogames/");
    }

    public void Call_FbShare() {

        FacebookHandler.Instance.Share();

    }

    public void Call_Feedback()
    {
        
    }

    public void Call_AchShow()
    {
        GooglePlayGamesHandler.Instance.SignIn(GooglePlayGamesHandler.SignInType.ACHEIVMENTS);
    }

    public void Call_LbShow()
    {
        GooglePlayGamesHandler.Instance.SignIn(GooglePlayGamesHandler.SignInType.LEADERBOARD);
    }


    public void Call_PromoCode()
    {
    }

    public void Call_RateGame()
    {
    }

    public void Call_PuchaseCheck(int _value)
    {
    }

    public void Call_FBWithOutId()
    {
    }

}
