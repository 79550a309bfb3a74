using UnityEngine;

public class CameraLookAtUI : MonoBehaviour {

    private Transform _transform;

	// Use this for initialization
	void Start () 
    {
        // The main camera is looked up once, so a later camera switch is not followed.
        _transform = Camera.main.gameObject.transform;        
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(_transform)
        {
            transform.LookAt(_transform);
        }
	}
}
