/*
 * Runs a four-digit code-lock puzzle. A secret of four distinct digits is drawn, the player spins
 * each slot with buttons, and Check grades each slot green, yellow or red. A countdown in Update
 * draws a new secret when it runs out, unless the code is already solved.
 * StaticVariables.b_isNumberGame gates input; solving clears it and, two seconds later, opens the
 * door and hides this object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class NumberGameController : MonoBehaviour
{
	/// <summary>
	/// Pool the secret is drawn from; it is copied, never altered, so each draw starts from all ten
	/// digits.
	/// </summary>
	private List<int> _OriginalNoList = new List<int> () { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
	public List<int> _LockNoList = new List<int> ();
	public List<int> _OutputList = new List<int> ();
	/// <summary>
	/// Digits the last guess put in exactly the right slot, so they are not also graded yellow in
	/// another slot.
	/// </summary>
	private List<int> _checkedNo = new List<int> ();
	public Text[] txt_No;
	public Text[] txt_ShowNo;
	public Image[] Img_ShowNo;
	public Sprite _greenSpr;
	public Sprite _yellowSpr;
	public Sprite _redSpr;
	public GameObject obj_Success;
	public GameObject obj_NumbersShow;
	public GameObject obj_CodeResetted;
	private bool isSuccess;
	float _fTimerVal = 45f;
	public Text txt_Time;

	/// <summary>
	/// Each time the panel is shown, the timer, panels, flag and guess (0,0,0,0) are reset and a
	/// fresh secret is drawn.
	/// </summary>
	void OnEnable ()
	{
		_fTimerVal = 45f;
		obj_Success.SetActive (false);
		obj_NumbersShow.SetActive (false);
		obj_CodeResetted.SetActive (false);
		isSuccess = false;
		StaticVariables.b_isNumberGame = true;
		obj_Success.SetActive (false);
		_OutputList.Clear ();
		_OutputList.Add (0);
		_OutputList.Add (0);
		_OutputList.Add (0);
		_OutputList.Add (0);
		SetOutputText ();
		generateLockValue ();
	}

	void generateLockValue ()
	{
		List<int> tmpList = new List<int> (_OriginalNoList);
		_LockNoList.Clear ();
		int iRandVal = 0;
		for (int i = 0; i < 4; i++) {
			// Drawing without replacement keeps the four digits distinct: picking index 3 from the
			// ten takes 3 and leaves nine values for the next pick.
			iRandVal = Random.Range (0, tmpList.Count);
			_LockNoList.Add (tmpList [iRandVal]);
			tmpList.RemoveAt (iRandVal);
		}
	}


	/// <summary>
	/// Button names map to 1-based slots; any other name only plays the click sound.
	/// </summary>
	public void OnButtonClick (string btnName)
	{
		if (!StaticVariables.b_isNumberGame) {
			return;
		}
		if (SoundsHandler.Instance) {
			SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.Button);
		}
		if (btnName == "Increase1") {
			IncreaseNo (1);
		} else if (btnName == "Increase2") {
			IncreaseNo (2);
		} else if (btnName == "Increase3") {
			IncreaseNo (3);
		} else if (btnName == "Increase4") {
			IncreaseNo (4);
		} else if (btnName == "Decrease1") {
			DecreaseNo (1);
		} else if (btnName == "Decrease2") {
			DecreaseNo (2);
		} else if (btnName == "Decrease3") {
			DecreaseNo (3);
		} else if (btnName == "Decrease4") {
			DecreaseNo (4);
		} else if (btnName == "Check") {
			OnEnterClick ();
		}
	}

	void IncreaseNo (int id)
	{
		int val = _OutputList [id - 1];
		val++;
		// Digits wrap around, so 9 goes to 0 here and 0 goes to 9 in DecreaseNo.
		if (val > 9) {
			val = 0;
		}
		_OutputList [id - 1] = val;
		SetOutputText ();
	}

	void DecreaseNo (int id)
	{
		int val = _OutputList [id - 1];
		val--;
		if (val < 0) {
			val = 9;
		}
		_OutputList [id - 1] = val;
		SetOutputText ();
	}

	void OnEnterClick ()
	{
		for (int i = 0; i < 4; i++) {
			txt_ShowNo [i].text = string.Empty + _OutputList [i];
		}
		int count = 0;
		_checkedNo.Clear ();
		for (int i = 0; i < 4; i++) {
			if (_OutputList [i] == _LockNoList [i]) {
				_checkedNo.Add (_OutputList [i]);
			}
		}


		// Example: secret 1,2,3,4 and guess 1,3,3,5 give green, red, green, red, because the 3 in
		// slot two is already matched in slot three.
		for (int i = 0; i < 4; i++) {

			if (_OutputList [i] == _LockNoList [i]) {
				count++;
				Img_ShowNo [i].sprite = _greenSpr;
			} else if (_LockNoList.Contains (_OutputList [i]) && !_checkedNo.Contains (_OutputList [i])) {
				Img_ShowNo [i].sprite = _yellowSpr;
			} else {
				Img_ShowNo [i].sprite = _redSpr;
			}
		}

		// A solve stops both input and the timer.
		if (count == 4) {
			StaticVariables.b_isNumberGame = false;
			obj_Success.SetActive (true);
			obj_NumbersShow.SetActive (false);
			obj_CodeResetted.SetActive (false);
			Invoke ("DisableAfterInvoke", 2f);
			isSuccess = true;
		} else {
			obj_CodeResetted.SetActive (false);
			obj_NumbersShow.SetActive (true);
			obj_Success.SetActive (false);
		}
	}

	void DisableAfterInvoke ()
	{
		UIManager.Instance.SetDoorOpen ();
		StaticVariables.b_isNumberGame = false;
		gameObject.SetActive (false);
	}

	private void SetOutputText ()
	{
		for (int i = 0; i < 4; i++) {
			txt_No [i].text = string.Empty + _OutputList [i];
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (isSuccess) {
			return;
		}
		_fTimerVal -= Time.deltaTime;
		// Shows whole seconds left, so 7.6 displays as 00:07.
		txt_Time.text = "00:" + Mathf.FloorToInt (_fTimerVal).ToString ("00");
		if (_fTimerVal <= 0) {
			// The int overload gives a new limit of 30 to 39 seconds; OnCodeReset hides the reset
			// notice after 3 seconds.
			_fTimerVal = Random.Range (30, 40);
			obj_CodeResetted.SetActive (true);
			Invoke ("OnCodeReset", 3f);
			generateLockValue ();
			obj_NumbersShow.SetActive (false);
		}
	}

	void OnCodeReset ()
	{
		obj_CodeResetted.SetActive (false);
	}
}
