using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadYourAsyncScene());

    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator LoadYourAsyncScene()
    {
        // The Application loads the Scene in the background as the current Scene runs.
        // This is particularly good for creating loading screens.

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("GamePlay");


        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
}
