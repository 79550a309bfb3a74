/*
 * Runs a trigger detector for a light cone or a guard's eye. While the game is InGame and the
 * shield is off, a Player entering the trigger sets off an alarm. A light turns red once, alerts
 * every AICharacterControl within 75 units, and hides itself after 3 seconds. An eye raises its
 * parent AI_PatrollingScript's alert and kills the player 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class TriggerDitectionFOrEYE : MonoBehaviour {

    public GameObject Eye;
    public bool isLight;
    public bool isAIPlayer;

    bool isChangeColor;
    bool isDetected;
    float fChangeColorTimer;

	// Use this for initialization
	void Start () {
        Eye = gameObject;
	}

    void OnTriggerEnter(Collider col)
    {
        if (StaticVariables.mGameState != e_GAME_STATE.InGame)
            return;
        if (col.gameObject.CompareTag("Player") && !StaticVariables.b_isShieldActivated)
        {
            isDetected = true;
            if (isLight)
            {
                // Disabling the mesh collider keeps this light from triggering again.
                GetComponent<MeshCollider>().enabled = false;
                GetComponent<MeshRenderer>().material.SetColor("_TintColor", new Color(1f, 0f, 0f, 0.15f));
                isChangeColor = true;
                FindAllNearByPolice();
            }
            else if (isAIPlayer && !gameObject.GetComponentInParent<AI_PatrollingScript>().MbAlert)
            {
                Eye.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1f, 0.019607844f, 0f, 0.13725491f));
                gameObject.GetComponentInParent<AI_PatrollingScript>().MbAlert = true;
                gameObject.GetComponentInParent<AI_PatrollingScript>().AlertFunction();
                StartCoroutine(PlayerShotDown(1.5f));
            }
        }
    }
    void Update()
    {
        if (isChangeColor)
        {
            fChangeColorTimer += Time.deltaTime;
            // Once 3 seconds pass, the tint and hidden renderer are applied again on every frame,
            // because isChangeColor is never cleared.
            if (fChangeColorTimer > 3.0f)
            {
                GetComponent<MeshRenderer>().material.SetColor("_TintColor", new Color(1f, 1f, 1f, 0.15f));
                GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }


    IEnumerator PlayerShotDown(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        FindObjectOfType<PlayerCollisionHandler>().MakePlayerToDie();
    }
    void FindAllNearByPolice()
    {
        UnityStandardAssets.Characters.ThirdPerson.AICharacterControl[] scripts = FindObjectsOfType<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>();
        Debug.Log("Total Police ::" + scripts.Length);
        float distanceD = 0.0f;
        foreach (UnityStandardAssets.Characters.ThirdPerson.AICharacterControl script in scripts)
        {
            distanceD = Vector3.Distance(script.transform.position, transform.position);
            // Uses a strict bound: a guard at 74.9 units is alerted, and one at exactly 75 is not.
            if (distanceD < 75.0f)
            {
                script.isPlayerDetected = true;
                Debug.Log("Enable Follow Player");
            }
        }
    }
}
