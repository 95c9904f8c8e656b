/*
 * Keeps the splash visible for two seconds while MainMenu loads in the background, then lets it
 * activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MySplash : MonoBehaviour
{
    public AsyncOperation async;
    private void Start()
    {
        Debug.logger.logEnabled = false;
        StartCoroutine(load());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator load()
    {
        async = SceneManager.LoadSceneAsync("MainMenu");
        // Holding activation stops the loaded scene from replacing the splash until the delay
        // ends.
        async.allowSceneActivation = false;
        yield return new WaitForSeconds(2f);
        async.allowSceneActivation = true;
    }
}
