/*
 * Swings the door 80 degrees about Y over half a second and then swings it back. It ignores any
 * further OpenDoor calls until the return swing finishes.
 */
using UnityEngine;

public class PoliceDoorOpenScript : MonoBehaviour {

    bool isDoorOpened = false;
    public void OpenDoor()
    {
        if (isDoorOpened)
            return;
        isDoorOpened = true;
        iTween.RotateTo(gameObject, iTween.Hash("y", transform.localEulerAngles.y + 80, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "oncomplete" , "OnDoorOpenFinish" , "oncompletetarget" , gameObject));
    }

    public void OnDoorOpenFinish()
    {
        // Reads the angle at the end of the opening swing, so subtracting 80 returns the door to
        // where it started.
        iTween.RotateTo(gameObject, iTween.Hash("y", transform.localEulerAngles.y - 80, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, 
                                    "oncomplete", "ResetBool", "oncompletetarget", gameObject));
    }

    public void ResetBool()
    {
        isDoorOpened = false;
    }
}
