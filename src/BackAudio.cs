/*
 * Keeps a single background music player across scene loads; later copies destroy themselves
 * before reaching Play, so only the first one's AudioSource sounds.
 */
using UnityEngine;

public class BackAudio : MonoBehaviour
{
    public static BackAudio instance = null;
    AudioSource audioSource;
    
    void Start ()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad (gameObject);
        }
        else if (instance != this)
        {
            Destroy (gameObject);
            return;
        }
        
        audioSource = GetComponent<AudioSource>();
        audioSource.Play();
    }

    public void OnApplicationPause(bool pause)
    {
        if ( pause )
        {
            // Pause and resume act on the surviving instance's source.
            instance.audioSource.Pause();
        }
        else
        {
            instance.audioSource.UnPause();
        }
    }
}
