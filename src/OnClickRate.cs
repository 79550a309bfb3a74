/*
 * Star button for the rating popup, whose GameObject name is its zero-based star index.
 */
using UnityEngine;
using UnityEngine.UI;
public class OnClickRate : MonoBehaviour
{
    Button button;

	void Awake()
    {
        button = GetComponent<Button>();
    }
    void Start()
    {
        button.onClick.AddListener(() =>
        {
            // Only a higher rating is applied, e.g. the button named 2 sets three stars and is
            // ignored once three or more are selected; a non-numeric name makes int.Parse throw.
            if (int.Parse(gameObject.name) + 1> RatePopUp_Caltavo.Instance.selectedStars)
            {
                RatePopUp_Caltavo.Instance.selectedStars = int.Parse(gameObject.name) + 1;
                // Three stars or fewer show the thank-you view, and four or more show the rate
                // view.
                if(RatePopUp_Caltavo.Instance.selectedStars <=3)
                {
                    RatePopUp_Caltavo.Instance.EnableThankYou();

                }
                else
                {
                    RatePopUp_Caltavo.Instance.EnableRate();

                }
                // All highlights are cleared first, then the first selectedStars children are
                // re-enabled.
                foreach (Transform child in RatePopUp_Caltavo.Instance.Stars)
                {
                    child.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                }
                for(int i = 0; i < RatePopUp_Caltavo.Instance.selectedStars; i++)
                {
                    RatePopUp_Caltavo.Instance.Stars[i].gameObject.transform.GetChild(0).gameObject.SetActive(true);
                }
            }
        });
    }
}
