using UnityEngine;

/// <summary>
/// A door the player opens; a puzzle door opens its number or lock puzzle first.
/// </summary>
public class DoorOpenAnimationHandler : MonoBehaviour
{
    public bool isNumberGamePlay, isLockGamePlay;

    public void OpenDoor()
    {
        iTween.RotateTo(gameObject, iTween.Hash("y", transform.localEulerAngles.y + 90, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        StaticVariables.b_isDoorOpenAnimationActivated = false;
    }
}
