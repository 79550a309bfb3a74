using UnityEngine;

/// <summary>
/// The arrow that points at the next checkpoint.
/// </summary>
public class LookAtReachPoint : MonoBehaviour
{
    public Transform Target;

    void Update()
    {
        if (Target)
        {
            transform.LookAt(Target);
        }
    }
}
