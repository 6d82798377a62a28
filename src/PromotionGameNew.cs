/*
 * Promotion screen: Later goes straight to the Level_selection scene, and PlayNow opens a store
 * page and then loads the same scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PromotionGameNew : MonoBehaviour
{
    public PromotionGameNew()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    public void Later()
    {
        Application.LoadLevel("Level_selection");
    }

    public void PlayNow()
    {
        StartCoroutine("Link");
    }

    IEnumerator Link()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.promogame");
        // The half-second wait runs between opening the page and changing the scene.
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("Level_selection");
    }

}
