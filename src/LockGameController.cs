/*
 * Runs a lock minigame. On enable it draws a random set of distinct values from 1 to 5 while the
 * lock object sweeps sideways, and a button press sends the lock up and back down. Callers report
 * values through UpdateArray, and each change recolours the indicators. Once the reported set
 * matches the drawn set, the success object shows, and two seconds later the door opens and the
 * game hides itself. StaticVariables.b_isLockGame gates button input while the round is live.
 */
using UnityEngine;
using System.Collections.Generic;

public class LockGameController : MonoBehaviour
{
	
	public GameObject			obj_Lock;
	public GameObject			obj_Success;
	
	public bool 				isMoveUp = false;
	/// <summary>
	/// Horizontal direction: -1 moves left and 1 moves right, flipped at the x bounds in Update.
	/// </summary>
	private float 				multiplierVal = -1;
	/// <summary>
	/// Vertical direction and speed factor while rising; starts at 1 but is 0.75 or -0.75 after the
	/// first stroke.
	/// </summary>
	private float 				moveUpMultiplier = 1;
	
	public SpriteRenderer[] 	lockIndicator;
	public Sprite				_CorrectColor;
	public Sprite				_WrongColor;
	public Sprite				_NormalColor;
	
	/// <summary>
	/// _lockKey is the target set; _OutputKey holds the values reported so far and never holds
	/// duplicates.
	/// </summary>
	List<int>					_lockKey = new List<int>();
	List<int>					_OutputKey = new List<int>();
   
	void OnEnable()
	{
		StaticVariables.b_isLockGame = true;
		generateLockValue();
		Resetknob();
		obj_Success.SetActive(false);
	}
	
	void Resetknob()
	{
		// Indicator i-1 stands for value i. Removing any running tween first keeps it from
		// overriding the reset y of -60.
		for(int i=1;i<=lockIndicator.Length;i++)
		{
			lockIndicator[i-1].sprite = _NormalColor;
			if(lockIndicator[i-1].GetComponent<iTween>()) Destroy(lockIndicator[i-1].GetComponent<iTween>());
			lockIndicator[i-1].transform.localPosition = new Vector3(lockIndicator[i-1].transform.localPosition.x,-60,lockIndicator[i-1].transform.localPosition.z);
		}
	}
	
	void generateLockValue()
	{
		List<int> _tempKey = new List<int>(){1,2,3,4,5};
		_lockKey.Clear();
		_OutputKey.Clear();
		int _rNumber = 0;
		// The upper bound is exclusive, so 2 to 4 values are drawn; removing each pick from
		// _tempKey keeps them distinct, e.g. picks 3 then 1 give {3,1}.
		int _KeyCount = Random.Range(2,5);
		for(int i=0;i<_KeyCount;i++)
		{
			_rNumber = Random.Range(0,_tempKey.Count);
			_lockKey.Add(_tempKey[_rNumber]);
			_tempKey.RemoveAt(_rNumber);
		}
		// With _OutputKey just cleared, this sets every indicator to the normal sprite.
		SetColorForIndicator();
	}
	
   void Update () 
   {
	   if(!isMoveUp)
	   {
		   // Sweeps back and forth between local x 130 and 300 at 2 units per second, with y
		   // pinned to -130 afterwards.
		   obj_Lock.transform.Translate(new Vector3(Time.deltaTime * multiplierVal * 2,0,0),Space.Self);
		   if(obj_Lock.transform.localPosition.x <= 130)
		   {
				multiplierVal = 1;
		   }
		   else if(obj_Lock.transform.localPosition.x >= 300)
		   {
				multiplierVal = -1;
		   }
		   obj_Lock.transform.localPosition = new Vector3(obj_Lock.transform.localPosition.x,-130,obj_Lock.transform.localPosition.z);
	   }
	   else
	   {
		   obj_Lock.transform.Translate(new Vector3(0,Time.deltaTime * moveUpMultiplier * 2,0),Space.Self);
		   // Rises until y reaches -85, then descends at three-quarter speed; dropping below -130
		   // ends the stroke and restores the level, unrotated sideways sweep.
		   if(obj_Lock.transform.localPosition.y < -130)
		   {
			   moveUpMultiplier = 0.75f;
			   isMoveUp = false;
			   obj_Lock.transform.localPosition = new Vector3(obj_Lock.transform.localPosition.x,-130,obj_Lock.transform.localPosition.z);
			   obj_Lock.transform.localEulerAngles = Vector3.zero;
		   }
		   else if(obj_Lock.transform.localPosition.y >= -85)
		   {
			   moveUpMultiplier = -0.75f;
		   }
	   }
	}
	
	public void OnButtonClick()
	{
		if(!StaticVariables.b_isLockGame)
			return;
		
		if(SoundsHandler.Instance)
		{
			SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
		}
		if(!isMoveUp)
		{
			isMoveUp = true;
		}
	}
	
	public void DisableUpMovement()
	{
		// Sends a rising lock back down before it reaches the top.
		moveUpMultiplier = -0.75f;
	}
	
	public void UpdateArray(int val, bool isAdd = false)
	{
		if(isAdd && !_OutputKey.Contains(val))
		{		
			_OutputKey.Add(val);
		}
		else if(!isAdd)
		{
			_OutputKey.Remove(val);
		}
		CheckForLockSuccess();
	}
	
	void CheckForLockSuccess()
	{
		SetColorForIndicator();
		int rCount = 0;
		// Because _OutputKey holds no duplicates, equal counts with every entry found in _lockKey
		// mean the two sets match regardless of order.
		if(_OutputKey.Count == _lockKey.Count)
		{
			for(int i=0;i<_OutputKey.Count;i++)
			{
				if(_lockKey.Contains(_OutputKey[i]))
					rCount++;
			}
			
			if(rCount == _lockKey.Count)
			{
				// Cleared at once so button clicks are ignored during the two-second wait.
				StaticVariables.b_isLockGame = false;
				obj_Success.SetActive(true);
				Invoke("DisableAfterInvoke",2f);
			}
		}
	}
	
	void SetColorForIndicator()
	{
		for(int i=1;i<=lockIndicator.Length;i++)
		{
			if(_OutputKey.Contains(i))
			{
				if(_lockKey.Contains(i))
				{
					lockIndicator[i-1].sprite = _CorrectColor;
				}
				else
				{
					lockIndicator[i-1].sprite = _WrongColor;
				}
			}
			else
			{
				lockIndicator[i-1].sprite = _NormalColor;
			}
		}
	}
	
	void DisableAfterInvoke()
	{		
		UIManager.Instance.SetDoorOpen();
		StaticVariables.b_isLockGame = false;
		gameObject.SetActive(false);
	}
}
