/*
 * Loads the scene named by the PlayerPrefs key leveltoloadz in the background with activation held
 * back. A one-second repeating counter fills bar in steps of 10 percent. It releases the scene at
 * 60 percent, and the counter stops at 100.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    string sceneName = string.Empty; //scene to be loaded
    string str = string.Empty;
    AsyncOperation async;
    float percent = 0;
    public Image bar;

    void Start()
    {
        sceneName = PlayerPrefs.GetString("leveltoloadz");
        StartCoroutine(LoadScene());
        admob_mannager.Instance.ShowInstantiate();
    }

    IEnumerator LoadScene()
    {
        // With no stored scene name, nothing loads and the progress bar never starts.
        if (sceneName == string.Empty)
        {
            //no level set
            yield break;
        }
        load();
        async = Application.LoadLevelAsync(sceneName);
        // Holding activation keeps the loaded scene from switching in until ActivateScene sets
        // this flag to true.
        async.allowSceneActivation = false;
        yield return async;
    }
    void SwitchScene()
    {
        Debug.Log("switching");
        if (async != null)
        {
            //allow the scene to be loaded
            async.allowSceneActivation = true;
        }
    }

    public void ActivateScene()
    {
        if (async != null)
        {
            //allow the scene to be loaded
            async.allowSceneActivation = true;
        }

    }

    void load()
    {
        // The counter runs first with no delay and then every second, so 60 percent is reached on
        // the sixth call, about five seconds in.
        InvokeRepeating("ProgressBarCount", 0, 1);
    }

    void ProgressBarCount()
    {
        percent = percent + 10;

        // Exact equality works here because adding 10 to a float stays exact at these sizes.
        if (percent==60f)
        {
            ActivateScene();
        }
        else if(percent==100)
        {
            CancelInvoke("ProgressBarCount");
        }

        // For example, a percent of 30 sets a fill of 0.3.
        bar.GetComponent<Image>().fillAmount = percent / 100;
    }
}
