/*
 * Plays the menu page's entry and exit tweens with iTween. EntryAnimation fades the centre group
 * in and slides the bottom, top, title and extra objects into place. It then pops the play button
 * and only afterwards sets the game state. ExitAnimation reverses the fade and slides the items
 * off before deactivating the page. Both are coroutines, so they run only when started with
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class MenuPageAnimation : MonoBehaviour 
{
	public	GameObject[]		BottomMoveObjs;
	public	GameObject[]		TopMoveObjs;
	
	public	GameObject			btn_Play;
	public	GameObject			Title;
	public	GameObject 			RateButton;
	public	GameObject			_newObjs;
	public 	CanvasGroup			obj_CenterFade;
	
	/// <summary>
	/// Ease used by every move and scale tween; the fades and the punch set their own.
	/// </summary>
	public iTween.EaseType 		mType = iTween.EaseType.linear;

	public IEnumerator EntryAnimation(e_GAME_STATE mState)
	{
		if(btn_Play)
			btn_Play.SetActive(false);
		
		if(obj_CenterFade)
		{
			// ValueTo calls FadeCenterObject on this object each frame, taking the CanvasGroup
			// alpha from 0 to 1 over half a second.
			iTween.ValueTo(obj_CenterFade.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.5f,"easetype", iTween.EaseType.linear,
														"onupdate", "FadeCenterObject", "onupdatetarget", gameObject));
		}
		
		for (int i=0;i<BottomMoveObjs.Length;i++)
		{
			iTween.MoveTo(BottomMoveObjs[i], iTween.Hash("y", -63, "time", 0.25f,"easetype", mType, "islocal", true, "delay", 0.5f));
		}
		yield return new WaitForSeconds(0.25f);
		// Queued 0.25 s after the bottom moves; with their own 0.5 s delay, the top moves run from
		// 0.75 s to 1 s.
		for (int i=0;i<TopMoveObjs.Length;i++)
		{
			iTween.MoveTo(TopMoveObjs[i], iTween.Hash("y", 6, "time", 0.25f,"easetype", mType, "islocal", true, "delay", 0.5f));
		}
		if(Title)
			iTween.MoveTo(Title, iTween.Hash("y", -17, "time", 0.25f, "easetype", mType, "islocal", true, "delay", 0.5f));
		
		if(RateButton)
			iTween.ScaleTo(RateButton, iTween.Hash("scale", Vector3.one, "time", 0.25f, "easetype", mType, "islocal", true));

		if(_newObjs)
			iTween.MoveTo(_newObjs, iTween.Hash("y", -103, "time", 0.25f, "easetype", mType, "islocal", true, "delay", 0.5f));
		
		// Resumes at 0.75 s, as the bottom slides end and the delayed top, title and extra moves
		// begin.
		yield return new WaitForSeconds(.5f);
		if(btn_Play)
		{
			
			btn_Play.SetActive(true);
			iTween.PunchScale(btn_Play, iTween.Hash("amount", Vector3.one*0.25f,"time",.35f,"islocal",true,"easetype",iTween.EaseType.spring));
			yield return new WaitForSeconds(.35f);
		}
		
		// Set last, so the new state takes effect only after the play button's 0.35 s punch has
		// finished.
		StaticVariables.mGameState = mState;
	}
	
	public void FadeCenterObject(float Val)
	{
		obj_CenterFade.alpha = Val;	
	}
	
	public IEnumerator ExitAnimation()
	{
		if(obj_CenterFade)
		{
			
			iTween.ValueTo(obj_CenterFade.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", .5f,"easetype", iTween.EaseType.linear,
														"onupdate", "FadeCenterObject", "onupdatetarget", gameObject));
		}
		
		for (int i=0;i<BottomMoveObjs.Length;i++)
		{
			iTween.MoveTo(BottomMoveObjs[i], iTween.Hash("y", -200, "time", 0.5f,"easetype", mType, "islocal", true,"delay",0.35f));
		}
		
		if(Title)
			iTween.MoveTo(Title, iTween.Hash("y", 100, "time", 0.25f, "easetype", mType, "islocal", true, "delay", 0.5f));
		
		if(_newObjs)
			iTween.MoveTo(_newObjs, iTween.Hash("y", -203, "time", 0.25f, "easetype", mType, "islocal", true, "delay", 0.5f));
		
		// Waits out the title and extra-object moves (0.5 s delay plus 0.25 s) before hiding the
		// page.
		yield return new WaitForSeconds(0.75f);
		gameObject.SetActive(false);
	}
}
