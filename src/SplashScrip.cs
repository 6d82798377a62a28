/*
 * Opens a store page, then hides this object 0.2 seconds later using Invoke by method name.
 */
using UnityEngine; using System.Collections;

public class SplashScrip : MonoBehaviour
{
    public SplashScrip()
    {
    }

    public void OpenLink()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.splashgame");

        Invoke("CrossButton", 0.2f);
    }

    public void CrossButton()
    {
        gameObject.SetActive(false);
    }

}
