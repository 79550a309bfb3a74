using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The main menu page: its buttons, the coin shop, the sign-in button and the discount popup.
/// </summary>
public class MenuPageHandler : MonoBehaviour
{
    public static MenuPageHandler Instance;

    public GameObject obj_Store;
    public GameObject obj_SignIn;
    public GameObject obj_DiscountPopUp;
    public Text txt_Discount;
    public bool isShowDiscount;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The menu comes in, its music and ads start, and the sign-in button hides if already signed in.
    /// </summary>
    void Start()
    {
        StartCoroutine(GetComponent<MenuPageAnimation>().EntryAnimation(e_GAME_STATE.Menu));
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.Menu);
        }
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Menu);
        if (GooglePlayGamesHandler.Instance && GooglePlayGamesHandler.Instance.isSignIn)
        {
            ExternalInterfaceHandler.Instance.OnSignedInResponse();
        }
    }

    public void OnButtonClick(string _btnName)
    {
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
        }

        if (_btnName == "Shop")
        {
            obj_Store.SetActive(true);
        }
    }

    public void OnSignedIn()
    {
        obj_SignIn.SetActive(false);
    }

    public void OnSignedOut()
    {
        obj_SignIn.SetActive(true);
    }

    public IEnumerator ShowDiscountPopUp(string text, float delay)
    {
        yield return new WaitForSeconds(delay);
        txt_Discount.text = text;
        obj_DiscountPopUp.SetActive(true);
    }
}
