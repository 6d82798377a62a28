/*
 * Plays named sound effects through a shared instance. Each play method checks that its clip is
 * assigned and an AudioSource exists on this GameObject, then calls PlayOneShot, so several
 * effects can overlap. Background music is switched by enabling or disabling the GameObject of the
 * second entry in adSource.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource[] adSource;
    public AudioClip ButtonClick, ButtonClick1,LevelFialSound,LevelCompleteSound,textSound,enemyDiedSound,Shoot,enemyPunch,playerPunch;

    /// <summary>
    /// Other scripts, such as RateUsScript, reach the manager through this field, and it stays null
    /// until this component's Start has run.
    /// </summary>
    public static AudioManager _Instance;

    void Awake()
    {        
    }

    void Start()
    {
        // Only the first AudioManager to start becomes the instance, and any later one keeps
        // working only through direct references.
        if (_Instance == null)
        {
            _Instance = this;
        }
    }

    public void buttonSound()
    {
        // GetComponent returns the first AudioSource on this GameObject, so every effect shares
        // that one source.
        if (ButtonClick && GetComponent<AudioSource>())
            GetComponent<AudioSource>().PlayOneShot(ButtonClick);
    }

    public void buttonSound1()
    {
        if (ButtonClick1 && GetComponent<AudioSource>())
            GetComponent<AudioSource>().PlayOneShot(ButtonClick1);
    }

    public void levelFailSound()
    {
        if (LevelFialSound && GetComponent<AudioSource>())
            GetComponent<AudioSource>().PlayOneShot(LevelFialSound);
    }

    public void levelCompleteSound()
    {
        if (LevelCompleteSound && GetComponent<AudioSource>())
            GetComponent<AudioSource>().PlayOneShot(LevelCompleteSound);
    }


    public void txtWriteeSound()
    {
        if (textSound && GetComponent<AudioSource>())
            GetComponent<AudioSource>().PlayOneShot(textSound);
    }

    public void EnemyDeath()
    {
        if (enemyDiedSound && GetComponent<AudioSource>())
            GetComponent<AudioSource>().PlayOneShot(enemyDiedSound);
    }

    public void OnPlayerPunchSound()
    {
        if (playerPunch)
        {
            GetComponent<AudioSource>().PlayOneShot(playerPunch);
        }
    }

    public void OnEnemyPunchSound()
    {
        if (enemyPunch && GetComponent<AudioSource>())
            GetComponent<AudioSource>().PlayOneShot(enemyPunch);
    }

    public void OnShootingSound()
    {
      if (Shoot && GetComponent<AudioSource>())
            GetComponent<AudioSource>().PlayOneShot(Shoot);
    }

    public void OnHuntingFishSound(AudioClip clip)
    {
        // The caller supplies the clip here, so a null clip simply plays nothing.
        if (clip!=null)
        {
            GetComponent<AudioSource>().PlayOneShot(clip);
        }        
    }

    public void OnHuntingFishSound()
    {
       
    }


    public void PlayBgMusic()
    {
        // adSource needs at least two entries because index 1 holds the music source.
        if (adSource[1])
            adSource[1].gameObject.SetActive(true);
    }
    
    public void stopBgMusic()
    {
        if (adSource[1])
            adSource[1].gameObject.SetActive(false);
    }

}
