using UnityEngine;

public class BackButtonScript : MonoBehaviour {

	// Use this for initialization
	void Awake () 
    {
        // Kept alive across scene loads.
        DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnBackButtonClick()
    {
       
    }
}
