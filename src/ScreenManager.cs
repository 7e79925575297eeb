using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens a scene behind a loading screen.
/// </summary>
public class ScreenManager : MonoBehaviour
{
    public static ScreenManager sm;

    public GameObject loadingScreen;

    void Awake()
    {
        sm = this;
    }

    public void LoadGameScene(string sceneName)
    {
        MyDebug._log("ScreenManager: loading ", sceneName);
        loadingScreen.SetActive(true);
        StartCoroutine(loadScene(sceneName));
    }

    IEnumerator loadScene(string sceneName)
    {
        // One frame for the loading screen to show before the scene is built.
        yield return null;
        AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);
        while (!op.isDone)
        {
            yield return null;
        }
    }
}
