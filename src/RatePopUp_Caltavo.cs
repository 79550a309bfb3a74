using UnityEngine;

/// <summary>
/// The rate popup that OnClickRate's star buttons sit in.
/// </summary>
public class RatePopUp_Caltavo : MonoBehaviour
{
    public static RatePopUp_Caltavo Instance;

    public int selectedStars;
    public Transform[] Stars;
    public GameObject obj_ThankYou, obj_Rate;

    void Awake()
    {
        Instance = this;
    }

    public void EnableThankYou()
    {
        obj_ThankYou.SetActive(true);
        obj_Rate.SetActive(false);
    }

    public void EnableRate()
    {
        obj_Rate.SetActive(true);
        obj_ThankYou.SetActive(false);
    }
}
