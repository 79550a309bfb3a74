/*
 * Shrinks a UI element briefly when the pointer goes down and bounces it back. For a child named
 * "Unlocked" under an LSLevelDetails parent, it also stores that level's number in
 * StaticVariables.iSelectedLevel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonClickAnimation : MonoBehaviour, IPointerUpHandler , IPointerDownHandler{

    private CanvasGroup _BtnCanvasGroup;

    public void OnPointerDown(PointerEventData eventData)
    {
        if(name == "Unlocked" && transform.parent.GetComponent<LSLevelDetails>())
        {
            StaticVariables.iSelectedLevel = transform.parent.GetComponent<LSLevelDetails>().levelNo;
        }

        // Removes any running tweens, newest first, so fast repeated taps start fresh instead of
        // stacking scale animations.
        if (GetComponent<iTween>())
        {
            iTween[] tweens = GetComponents<iTween>();
            for (int i = tweens.Length - 1; i >= 0; i--)
            {
                Destroy(tweens[i]);
            }
        }

        // Resets the scale first so both tweens start from 1, even if a removed tween stopped
        // mid-shrink.
        gameObject.transform.localScale = Vector3.one;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 0.8f, "time", 0.05f, "delay", 0f, "easetype", iTween.EaseType.linear));
        // Starts at 0.06 s, just after the 0.05 s shrink to 0.8 ends, and eases back to full size.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.05f, "delay", 0.06f, "easetype", iTween.EaseType.easeOutBack));
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
