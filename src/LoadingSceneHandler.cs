using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading scene's script: it loads the scene named in sSceneToBeLoaded.
/// </summary>
public class LoadingSceneHandler : MonoBehaviour
{
    void Start()
    {
        StaticVariables.mGameState = e_GAME_STATE.Loading;
        SceneManager.LoadScene(StaticVariables.sSceneToBeLoaded);
    }
}
