/*
 * Loads the scene named in loadSceneName: automatically, delayTime seconds after Start, when
 * runOnStart is set, or immediately when LoadTargetScene is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadNextScene : MonoBehaviour
{
    [SerializeField] private string loadSceneName;
    [SerializeField] private float delayTime;
    [SerializeField] private bool runOnStart = true;

    void Start()
    {
        if (runOnStart) StartCoroutine(LoadScene());
    }  

    IEnumerator LoadScene()
    {  
        yield return new WaitForSeconds(delayTime);
        SceneManager.LoadScene(loadSceneName);
    }

    public void LoadTargetScene()
    {
        SceneManager.LoadScene(loadSceneName);
    }
}
