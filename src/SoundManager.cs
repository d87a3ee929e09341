/*
 * Keeps one SoundManager alive across scene loads and plays clips from the sounds array by name;
 * Awake lets the first instance claim instance and destroys any later copy.
 */
using UnityEngine;

/// <summary>
/// Plays the named sound effects; one instance is kept across scenes.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioSource audioSource;
    public AudioClip[] sounds;
    public float volume = 1.0f;

    void Awake()
    {
        if (instance && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySound(string soundName, bool oneShot)
    {
        for (int i = 0; i < sounds.Length; i++)
        {
            // The first clip with a matching name is played; an unknown name plays nothing and
            // raises no error.
            if (sounds[i].name == soundName)
            {
                if (oneShot)
                {
                    audioSource.PlayOneShot(sounds[i]);
                }
                else
                {
                    audioSource.clip = sounds[i];
                    audioSource.Play();
                }
                return;
            }
        }
    }

    public void SetVolume()
    {
        // Applies the volume field to all audio through the listener, not only this source.
        AudioListener.volume = volume;
    }
}
