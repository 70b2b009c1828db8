using UnityEngine;

public class RandomAudio : MonoBehaviour
{
    private AudioSource lastSound;

    /* Picks one of the AudioSources on this object at random and remembers it */
    public AudioSource GetRandomSound()
    {
        AudioSource[] sounds = GetComponents<AudioSource>();
        lastSound = sounds[Random.Range(0, sounds.Length)];
        return lastSound;
    }

    /// <summary>
    /// The sound picked last; before any pick the first source, so calling the dog back never
    /// meets null.
    /// </summary>
    public AudioSource GetLastRandomSound()
    {
        if (lastSound == null)
        {
            lastSound = GetComponent<AudioSource>();
        }
        return lastSound;
    }
}
