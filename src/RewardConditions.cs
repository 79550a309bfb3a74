/*
 * Exposes the latest instance statically and keeps its object alive across scene loads.
 */
using UnityEngine;

public class RewardConditions : MonoBehaviour
{
	public static RewardConditions Instance;
	public int[] _StarConditions;

	void Awake ()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad (gameObject);
	}
}
