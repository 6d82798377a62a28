/*
 * Rate-us popup. It shows only while the RateUs preference is "no", which is also the default when
 * the key is missing. Rate and Never store "yes" so later starts hide it, while Later hides it
 * only for now.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RateUsScript : MonoBehaviour 
{
    public RateUsScript()
    {
    }

    void Start()
    {
        if (PlayerPrefs.GetString("RateUs", "no") == "no")
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void Later()
    {
        AudioManager._Instance.buttonSound();
        gameObject.SetActive(false);
    }

    public void Rate()
    {
        PlayerPrefs.SetString("RateUs", "yes");
        // The link comes from UserPreferences, whose Awake fills it in. Before that it holds an
        // empty string.
        Application.OpenURL(UserPreferences.rateUsLink);
        _callLevel();
    }

    void _callLevel()
    {
        gameObject.SetActive(false);
    }

    public void Never()
    {
        PlayerPrefs.SetString("RateUs", "yes");
        AudioManager._Instance.buttonSound();
        gameObject.SetActive(false);
    }
}
