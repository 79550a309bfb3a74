/*
 * Shows a pop-up by fading a centre CanvasGroup in and springing each listed object from zero to
 * full scale, 0.15 seconds apart, then sets the game state unless it is none. The exit coroutine
 * fades out and deactivates the object after 0.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class PopUpAnimationHandler : MonoBehaviour {

	public CanvasGroup obj_CenterFade;
	public GameObject[] ScaleObjs;

	public IEnumerator EntryAnimation (e_GAME_STATE mState) {

		for(int i = 0; i < ScaleObjs.Length; i++)
			ScaleObjs[i].transform.localScale = Vector3.zero;

		if(obj_CenterFade) {
			iTween.ValueTo (obj_CenterFade.gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "FadeCenterObject", "onupdatetarget", gameObject));
			// The 0.4-second pause happens only when a fade exists; without one, scaling starts at
			// once.
			yield return new WaitForSeconds (0.4f);
		}

		for(int i = 0; i < ScaleObjs.Length; i++) {
			iTween.ScaleTo (ScaleObjs[i], iTween.Hash ("scale", Vector3.one, "time", 0.25f, "easetype", iTween.EaseType.spring));
			yield return new WaitForSeconds (0.15f);
		}
		if(mState != e_GAME_STATE.none)
			StaticVariables.mGameState = mState;
	}

	public void FadeCenterObject (float Val) {
		obj_CenterFade.alpha = Val;
	}
	public IEnumerator ExitAnimation () {
		if(obj_CenterFade)
			iTween.ValueTo (obj_CenterFade.gameObject, iTween.Hash ("from", 1f, "to", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "FadeCenterObject", "onupdatetarget", gameObject));	
		
		yield return new WaitForSeconds (0.5f);
		gameObject.SetActive (false);		
	}
}
