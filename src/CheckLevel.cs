/*
 * Opens the store when the current level's lock flag is set; otherwise it leaves the flag false.
 */
using UnityEngine;

public class CheckLevel : MonoBehaviour {

public void checklevelLock_Unlock()
	{
		Debug.Log ("LevelClicked:L:" + LSLevelDetails._instance._locked);
		if (LSLevelDetails._instance._locked) {
			MenuPageHandler.Instance.obj_Store.SetActive(true);
		}
		else{

			LSLevelDetails._instance._locked = false;
		}
	}
}
