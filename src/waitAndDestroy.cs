using UnityEngine;

public class waitAndDestroy : MonoBehaviour {
	public float waitTime = 5;
	// Use this for initialization
	void Start () {
		// The object removes itself waitTime seconds after Start; a value of 0 removes it at the
		// end of that frame.
		Destroy (gameObject, waitTime);
	}
}
