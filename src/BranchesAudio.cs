/*
 * Plays one randomly chosen AudioSource from this object when Player, Doggo or a Living-tagged
 * collider enters the trigger. It also plays one while Player stays inside and is moving, but
 * never while the last chosen sound is still playing.
 */
using UnityEngine;

public class BranchesAudio : MonoBehaviour
{
    AudioSource[] audioSources;
    int randomIndex;
    PlayerMovement playerMovement;

    // Start is called before the first frame update
    void Start()
    {
        audioSources = GetComponents<AudioSource>();
        playerMovement = GameObject.Find("Player").GetComponent<PlayerMovement>();
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.name == "Player" || col.name == "Doggo" || col.tag == "Living")
        {
            if (!IsPlaying())
            {
                PlayRandomSound();
            }
        }
    }

    private void OnTriggerStay(Collider col)
    {
        if (col.name == "Player" && !IsPlaying() && playerMovement.IsMoving())
        {
            PlayRandomSound();
        }
    }

    void PlayRandomSound()
    {
        randomIndex = UnityEngine.Random.Range(0, audioSources.Length);
        audioSources[randomIndex].Play();
    }

    /// <summary>
    /// Checks only the source chosen last; before any sound has been picked, randomIndex is 0, so
    /// the first source is checked.
    /// </summary>
    bool IsPlaying()
    {
        return audioSources[randomIndex].isPlaying;
    }
}
