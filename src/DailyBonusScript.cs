/*
 * Keeps a consecutive-day bonus streak in PlayerPrefs and runs once on Awake. It compares today's
 * date with the date saved on the last launch. From that it updates the streak count and the
 * claimed flag, and sets the static isDailyBonusAvailable for other code to read. The streak only
 * grows when the claimed flag reads 1, and this code never writes 1.
 */
using UnityEngine;

public class DailyBonusScript : MonoBehaviour
{

    public static string _dailyBonusDate = "CheckDailyBonus";
    public static string _dailyBonusDaysCount = "CheckDailyBonusDays";
    public static string _dailyBonusClaimed = "IsDailyBonusClaimed";

    public static bool isDailyBonusAvailable;

    void Awake()
    {
        if (!PlayerPrefs.HasKey(_dailyBonusDate))
        {
            isDailyBonusAvailable = true;
            PlayerPrefs.SetString(_dailyBonusDate, System.DateTime.Today.ToString(System.Globalization.CultureInfo.InvariantCulture));
            PlayerPrefs.SetInt(_dailyBonusDaysCount, 1);
            PlayerPrefs.SetInt(_dailyBonusClaimed, 0);
        }
        else
        {
            System.DateTime presentDateTime = System.DateTime.Today;
            // Written by ToString and read back by Parse, both in the invariant culture, so a change
            // of the device's language or region between sessions reads the same date.
            System.DateTime dailyStringTime = System.DateTime.Parse(PlayerPrefs.GetString(_dailyBonusDate), System.Globalization.CultureInfo.InvariantCulture);
            System.TimeSpan differenceBetween = presentDateTime - dailyStringTime;

            int days = PlayerPrefs.GetInt(_dailyBonusDaysCount);

            // The launch is exactly one calendar day after the saved date and the bonus was
            // claimed. Example: saved date the 4th, today the 5th, days 3 becomes 4.
            if (differenceBetween.TotalDays == 1 && PlayerPrefs.GetInt(_dailyBonusClaimed) == 1)
            {
                days++;
                isDailyBonusAvailable = true;
                PlayerPrefs.SetInt(_dailyBonusClaimed, 0);
            }
            else if (differenceBetween.TotalDays <= 0)
            {
                // Same day, or a saved date in the future. The streak count stays the same, and
                // the bonus stays available only while it is unclaimed.
                if (PlayerPrefs.GetInt(_dailyBonusClaimed) == 0)
                {
                    isDailyBonusAvailable = true;
                }
                else
                {
                    isDailyBonusAvailable = false;
                }
            }
            else
            {
                // Reached when two or more days have passed, or when exactly one day passed
                // without a claim. In both cases the streak restarts at 1.
                PlayerPrefs.SetInt(_dailyBonusClaimed, 0);
                days = 1;
                isDailyBonusAvailable = true;
            }


            // Always overwritten with today's date, so the next launch measures its gap from this
            // launch.
            PlayerPrefs.SetString(_dailyBonusDate, presentDateTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
            PlayerPrefs.SetInt(_dailyBonusDaysCount, days);

        }
    }
}
