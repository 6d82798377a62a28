/*
 * Level selection screen. Start reads the unlocked count from PlayerPrefs, unhides the unlocked
 * entries and preselects the highest unlocked level. OnClickLevel highlights a level and enables
 * Next only for unlocked levels. Next shows the loading panel after calling the ad manager, and
 * Back returns to the main panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Security;
using System.Security.Permissions;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public GameObject mainPanel;
    public GameObject loading;
    public GameObject[] level;
    public GameObject[] lockImg, replaceImage;
    public GameObject _next;
    public GameObject[] levelCountImage;
    int selectedLevel, unLockCount, levelCount;
    public GameObject[] levelObj;

    void Awake()
    {
    }

    void Start()
    {
        Time.timeScale = 1;
        // The count defaults to 1, so the first level is unlocked on a fresh install. lockImg,
        // replaceImage and levelCountImage each need at least this many entries.
        unLockCount = PlayerPrefs.GetInt("LevelComplted", 1);
        loading.SetActive(false);
        for (int i = 0; i < unLockCount; i++)
        {
            lockImg[i].SetActive(false);
            replaceImage[i].SetActive(false);
            levelCountImage[i].SetActive(false);
        }
        // Preselects the highest unlocked level. This relies on unLockCount being at least 1,
        // because OnClickLevel indexes val - 1.
        OnClickLevel(unLockCount);

        _next.SetActive(true);
    }


    void Update()
    {
     
    }

    void LevelDisable()
    {
        // Exactly four entries of levelObj are hidden, so the array needs at least four elements.
        for (int i = 0; i < 4; i++)
        {
            levelObj[i].SetActive(false);
        }        
    }

    /// <summary>
    /// val is 1-based. Example: with unLockCount 3 and val 4, the count image shows, Next is
    /// disabled and selectedLevel keeps its earlier value.
    /// </summary>
    public void OnClickLevel(int val)
    {
        // Clears every highlight before setting the new one, so at most one level appears
        // selected.
        for (int i = 0; i < level.Length; i++)
        {
            replaceImage[i].SetActive(false);
            levelCountImage[i].SetActive(false);
        }
        levelCountImage[val - 1].SetActive(true);
        if (val <= unLockCount)
        {
            selectedLevel = val;
            replaceImage[selectedLevel - 1].SetActive(true);
            _next.GetComponent<Button>().interactable = true;
        }
        else
        {
            _next.GetComponent<Button>().interactable = false;
        }
    }

    public void NextButton()
    {
        admob_mannager.Instance.ShowInstantiate();
        // The loading panel is shown in the same call as the ad request.
        loading.SetActive(true);
    }
    public void BackButton()
    {
        mainPanel.SetActive(true);
        gameObject.SetActive(false);
    }

    void loadScene()
    {
        SceneManager.LoadScene("Level1");
    }
}
