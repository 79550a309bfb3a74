using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    // The blood shown where a hit lands on the player.
    public GameObject obj_PlayerGetHitParticle;

    void Awake()
    {
        Instance = this;
    }
}
