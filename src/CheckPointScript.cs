using UnityEngine;

public class CheckPointScript : MonoBehaviour
{
    // Hides the checkpoint once the player has reached it.
    public void onCollisionCheckPoint()
    {
        gameObject.SetActive(false);
    }
}
