/*
 * Plays an intro story as numbered pages, each pairing a background sprite with a page object
 * whose texts are typed out character by character while its CanvasGroups fade in. Next first
 * finishes any typing and fade, and otherwise advances. After the last page it records the intro
 * as seen in PlayerPrefs and loads the menu through the loading scene, as Skip does at any point.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StoryBoard : MonoBehaviour
{
	public Sprite[] _BGs;
	public GameObject[] _StoryBoard;
	public Image _BG;
	private int iCurrentPageNo = 1;
	bool isIntroFinished;
	bool isTypingText;
	private string[] _strFiles;
	private Text[] _txtFile;
	private CanvasGroup[] _canvasGroups;
	public float typingDelayTime = 0.01f;

	void OnEnable ()
	{
		StaticVariables.mGameState = e_GAME_STATE.Intro;
		SetSelectedStory (iCurrentPageNo);
	}

	/// <summary>
	/// Pages are 1-based: page 2 uses _BGs[1] and _StoryBoard[1] and hides _StoryBoard[0]. Each
	/// text's content is saved to _strFiles and blanked so the coroutine can retype it.
	/// </summary>
	void SetSelectedStory (int pageID)
	{
		_BG.sprite = _BGs [pageID - 1];
		iCurrentPageNo = pageID;
		if (pageID > 1) {
			_StoryBoard [pageID - 2].SetActive (false);
		}
		_StoryBoard [pageID - 1].SetActive (true);
		_canvasGroups = _StoryBoard [pageID - 1].GetComponentsInChildren<CanvasGroup> ();
		SetCanvasAlphaValues (0);
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.75f, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "SetCanvasAlphaValues", "onupdatetarget", gameObject));
		_txtFile = _StoryBoard [pageID - 1].GetComponentsInChildren<Text> ();
		_strFiles = new string[_txtFile.Length];
		for (int i = 0; i < _txtFile.Length; i++) {
			_strFiles [i] = _txtFile [i].text;
			_txtFile [i].text = string.Empty;
		}
		StartCoroutine (DisplayingTextInTypingFormat ());
	}

	public void SetCanvasAlphaValues (float val)
	{
		foreach (CanvasGroup c in _canvasGroups) {
			c.alpha = val;
		}
	}

	IEnumerator DisplayingTextInTypingFormat ()
	{
		isTypingText = true;
		int typingStringOrder = 0;  // To keep track of which string is being written
		string _strToDisplay = string.Empty;
		while (typingStringOrder < _strFiles.Length) {
			//write the string
			_strToDisplay = string.Empty;
			for (int i = 0; i < _strFiles [typingStringOrder].Length; ++i) {
				_strToDisplay += _strFiles [typingStringOrder] [i];
				_txtFile [typingStringOrder].text = _strToDisplay;
				yield return new WaitForSeconds (typingDelayTime);
			}
			
			typingStringOrder++;
			yield return new WaitForSeconds (typingDelayTime);
		}
		isTypingText = false;
	}

	public void OnButtonClick (string BtnName)
	{
		if (StaticVariables.mGameState == e_GAME_STATE.Intro) {
			if (BtnName == "Skip") {
				ChangeScene ();
			} else if (BtnName == "Next") {
				if (isTypingText) {
					StopAllCoroutines ();
					for (int i = 0; i < _txtFile.Length; i++) {
						_txtFile [i].text = _strFiles [i];
					}
					isTypingText = false;
					// Removing the iTween component stops the running fade before the alpha is
					// forced to 1.
					if (GetComponent<iTween> ()) {
						Destroy (GetComponent<iTween> ());
					}
					SetCanvasAlphaValues (1f);
					return;
				}
				iCurrentPageNo++;
				if (isIntroFinished) {
					StaticVariables.mGameState = e_GAME_STATE.none;
					PlayerPrefs.SetInt ("PBEG_IntroVal", 1);
					ChangeScene ();
					isIntroFinished = false;
				} else {
					SetSelectedStory (iCurrentPageNo);
					// With three backgrounds, showing page 3 sets the flag, so the following Next
					// leaves the intro rather than opening a page 4.
					if (iCurrentPageNo == _BGs.Length) {
						isIntroFinished = true;
					}
				}
			}
		}
	}

	void ChangeScene ()
	{
		StaticVariables.sSceneToBeLoaded = "MenuScene";
		SceneManager.LoadScene ("LoadingScene");
	}
}
