using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The dog's behaviour modes; Update dispatches on this each frame, and the agent is only enabled
/// in AtFoot (when far from its spot) and Chasing.
/// </summary>
public enum DogState { AtFoot, Chasing, Found, Waiting }

public class DogAI : MonoBehaviour
{
    public DogState state = DogState.AtFoot;
    public DogState currentState
    {
        get
        {
            return state;
        }
    }

    public string playerName;
    private GameObject player;
    private PlayerMovement playerMovement;
    public float playerDistance = 1.5f;

    private NavMeshAgent agent;

    private GameObject toChase;

    public RandomAudio barkingAudio;
    public RandomAudio sniffingAudio;
    public Animator animator;

    /** List of ignored clue and living on scene (Avoid dog goes for the same object) */
    public List<string> foundedObjects = new List<string>();
    public List<string> foundedLivings = new List<string>();

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        // Looked up by name once, so playerName must match an object present at Start or the next
        // line throws.
        player = GameObject.Find(playerName);
        playerMovement = player.GetComponent<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case DogState.AtFoot:
                UpdateAtFoot();
                break;
            case DogState.Chasing:
                UpdateChasing();
                break;
            case DogState.Waiting:
                UpdateWaiting();
                break;
            case DogState.Found:
                UpdateFound();
                break;
        }

        // Debug only; the line appears in the Scene view and nothing in play depends on it.
        Debug.DrawLine(transform.position, agent.destination, Color.cyan);

        // Normalised speed, e.g. 1.75 velocity over a speed of 3.5 gives 0.5 for the animator's
        // "speed" blend.
        float velocity = agent.velocity.magnitude / agent.speed;
        animator.SetFloat("speed", velocity);

    }

    /* Update called when state is DogState.AtFoot */
    private void UpdateAtFoot()
    {
        GetDestination();

        // Within 0.2 units of its spot the agent is switched off so the dog stops instead of
        // jittering around the point.
        if (GetDistanceFromDestination() < 0.2f)
        {
            agent.enabled = false;
        }
        else
        {
            agent.enabled = true;
            agent.destination = GetDestination();
        }
    }

    private void IgnoreLiving(string name)
    {
        if (!foundedLivings.Contains(name))
        {
            foundedLivings.Add(name);
        }
    }

    private void IgnoreObject(string name)
    {
        if (!foundedObjects.Contains(name))
        {
            foundedObjects.Add(name);
        }
    }

    /// <summary>
    /// Removes every entry with the collider's name, so the object can be noticed again.
    /// </summary>
    public void DontIgnore(Collider col)
    {
        foundedLivings.RemoveAll(name => name == col.name);
        foundedObjects.RemoveAll(name => name == col.name);
    }

    /* Update called when state is DogState.Chasing */
    private void UpdateChasing()
    {
        agent.enabled = true;
        agent.destination = toChase.transform.position;
    }

    /* Update called when state is DogState.Found */
    private void UpdateFound()
    {
        agent.enabled = false;
    }

    /* Update called when state is DogState.Waiting */
    private void UpdateWaiting()
    {
        agent.enabled = false;
    }

    public void CallAtFoot()
    {
        // Any non-AtFoot state is reset; the last bark is stopped so calling the dog silences it.
        if (state == DogState.Found || state == DogState.Waiting || state == DogState.Chasing)
        {
            barkingAudio.GetLastRandomSound().Stop();
            state = DogState.AtFoot;
            toChase = null;
        }

        // Also runs when the dog was already at foot, re-aiming it at the current spot beside the
        // player; a switched-off agent is left to UpdateAtFoot.
        if (state == DogState.AtFoot && agent.enabled)
        {
            agent.destination = GetDestination();
        }
    }

    /* Return the distance beetween the dog and the player */
    private float GetDistanceFromPlayer()
    {
        return (player.transform.position - transform.position).magnitude;
    }

    /* Return the distance beetween the dog and the dog's distination */
    private float GetDistanceFromDestination()
    {
        return (GetDestination() - transform.position).magnitude;
    }

    private Vector3 GetDestination()
    {
        Debug.DrawLine(player.transform.position, playerMovement.GetDogPosition());
        return playerMovement.GetDogPosition();
    }

    /// <summary>
    /// Only an idle dog starts a chase; clues and livings already found are skipped by GameObject
    /// name, so same-named objects share one entry.
    /// </summary>
    public void TryNotice(Collider col)
    {
        if (state != DogState.AtFoot)
        {
            return;
        }

        Debug.Log("Chasing");

        if (foundedObjects.Contains(col.gameObject.name) || foundedLivings.Contains(col.gameObject.name))
        {
            return;
        }

        toChase = col.gameObject;
        state = DogState.Chasing;
        sniffingAudio.GetRandomSound().Play();
    }

    public void TryGoBack(Collider col)
    {
        if (state != DogState.Waiting)
        {
            return;
        }

        state = DogState.AtFoot;
    }

    /* When dog detect a living humain emit a sound to tell player */
    public void GoForLiving(Collider col)
    {
        if (state != DogState.Chasing)
        {
            return;
        }
        IgnoreLiving(col.gameObject.name);
        StartCoroutine(ChaseLivingForAWhile());
    }

    /// <summary>
    /// Barks, then after 5 seconds stops chasing and waits, unless the state changed meanwhile.
    /// </summary>
    IEnumerator ChaseLivingForAWhile()
    {

        barkingAudio.GetRandomSound().Play();
        yield return new WaitForSeconds(5);
        if (state == DogState.Chasing)
        {
            state = DogState.Waiting;
        }
    }

    /* When dog detect a clue sound to tell player */
    public void FoundClue(Collider col)
    {
        if (state != DogState.Chasing)
        {
            return;
        }

        barkingAudio.GetRandomSound().Play();
        // Found keeps the agent off until the player calls the dog back.
        state = DogState.Found;

        // Added without a duplicate check, so a name can appear more than once; DontIgnore removes
        // all copies.
        foundedObjects.Add(col.gameObject.name);
    }

}
