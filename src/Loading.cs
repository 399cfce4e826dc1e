using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen: opens the level scene.
/// </summary>
public class Loading : MonoBehaviour
{
    public string levelToLoad = "GamePlay";

    void Start()
    {
        SceneManager.LoadScene(levelToLoad);
    }
}
