/*
 * Opens the URL held in str when _OnPromo is called.
 */
using UnityEngine;

public class NewGamePromo : MonoBehaviour
{
    public string str = string.Empty;
    public NewGamePromo()
    {

    }

    public void _OnPromo()
    {
        Application.OpenURL(str);
    }
}
