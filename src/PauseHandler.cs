/*
 * Plays staggered iTween intro and outro animations for a panel, fading a centre CanvasGroup and
 * sliding a title and rows of objects to fixed local y positions. Both methods are coroutines, so
 * callers run them with StartCoroutine. The entry sets StaticVariables.mGameState to the given
 * state once its motions are started, and the exit sets InGame after hiding the panel.
 */
using UnityEngine;
using System.Collections;

public class PauseHandler : MonoBehaviour
{

	
	public GameObject[] BottomMoveObjs;
	public GameObject[] TopMoveObjs;
	public GameObject Title;
	public CanvasGroup obj_CenterFade;


	public iTween.EaseType mType = iTween.EaseType.linear;
	
	
	public IEnumerator EntryAnimation (e_GAME_STATE mState) {
		
		if(obj_CenterFade)
			iTween.ValueTo (obj_CenterFade.gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "FadeCenterObject", "onupdatetarget", gameObject));
		
		yield return new WaitForSeconds (0.15f);
		if(Title)
			iTween.MoveTo (Title, iTween.Hash ("y", -17, "time", 0.25f, "easetype", mType, "islocal", true, "delay", 0.5f));
		yield return new WaitForSeconds (0.15f);
		for(int i = 0; i < BottomMoveObjs.Length; i++)
			iTween.MoveTo (BottomMoveObjs[i], iTween.Hash ("y", -63, "time", 0.25f, "easetype", mType, "islocal", true));
		yield return new WaitForSeconds (0.15f);
		for(int i = 0; i < TopMoveObjs.Length; i++)
			iTween.MoveTo ( TopMoveObjs[i], iTween.Hash ("y", 7, "time", 0.25f, "easetype", mType, "islocal", true));
		yield return new WaitForSeconds (0.25f);
		StaticVariables.mGameState = mState;
	}

	/// <summary>
	/// iTween calls this by name on each update of the fade, so its name and public access must
	/// stay as they are.
	/// </summary>
	public void FadeCenterObject (float Val) {
		obj_CenterFade.alpha = Val;
	}
	public IEnumerator ExitAnimation () {
		if(obj_CenterFade)
			iTween.ValueTo (obj_CenterFade.gameObject, iTween.Hash ("from", 1f, "to", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "FadeCenterObject", "onupdatetarget", gameObject));

		for(int i = 0; i < BottomMoveObjs.Length; i++)
			iTween.MoveTo (BottomMoveObjs[i], iTween.Hash ("y", -200, "time", 0.5f, "easetype", mType, "islocal", true, "delay", 0.35f));
		if(Title)
			iTween.MoveTo (Title, iTween.Hash ("y", 100, "time", 0.25f, "easetype", mType, "islocal", true, "delay", 0.5f));
		// 0.75 seconds covers the longest motion, the bottom row's 0.35 delay plus 0.5 time,
		// before the panel is deactivated.
		yield return new WaitForSeconds (0.75f);
		gameObject.SetActive (false);
		StaticVariables.mGameState = e_GAME_STATE.InGame;
	}
}
