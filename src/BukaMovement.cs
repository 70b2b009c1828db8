/*
 * Chases the player with a NavMeshAgent, switching phases by changing speed: normal chase at 3,
 * superchase at 6.3, near-stop rest at 0.2. Update re-targets the player every frame. setupRest
 * lets only one phase coroutine start at a time. Touching the player's trigger calls Die.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BukaMovement : MonoBehaviour
{
    Vector3 walkPoint;
    public NavMeshAgent agent;
    public LayerMask groundLayer;
    public float walkPointRange = 10f;

    enum BukaState {
        CHASING,
        SUPERCHASING,
        RESTING
    }

    public float minimalWalkPoint = 5f;

    private GameObject player;
    private BukaState state;
    float restingDistance = 35;

    void Start() {
        player = GameObject.Find("Player");
        RaycastHit raycastHit;
        // Snaps onto ground found within 100 units below on groundLayer, 0.01 under the hit point;
        // if nothing is hit, the position is unchanged.
        if (Physics.Raycast(transform.position, -transform.up, out raycastHit, 100f, groundLayer)) {
            transform.position = new Vector3(raycastHit.point.x, raycastHit.point.y - 0.01f, raycastHit.point.z);
        }
    }

    bool setupRest = false;

    void Update()
    {
        Vector3 diff = transform.position - player.transform.position;

        SetPlayerAsDestination();

        Debug.Log(agent.speed);
        
        // State starts as CHASING, the enum default. At 20 units with restingDistance 35, a
        // superchase runs 5–14 s, then a rest of 15–59 s; integer Random.Range excludes the upper
        // bound.
        if (diff.magnitude < restingDistance && state == BukaState.CHASING && !setupRest) {
            setupRest = true;
            StartCoroutine(SuperchaseCoroutine(UnityEngine.Random.Range(5, 15), UnityEngine.Random.Range(15, 60)));
        }
        else if (state == BukaState.CHASING && !setupRest) {
            setupRest = true;
            StartCoroutine(RestCoroutine(UnityEngine.Random.Range(10, 30), UnityEngine.Random.Range(15, 30)));
        }
    }

    private void OnTriggerEnter(Collider collider) {
        if (collider.name == "Player") {
            player.GetComponent<PlayerMovement>().Die();
        }
    }

    void SetPlayerAsDestination() {
        agent.enabled = true;
        agent.SetDestination(player.transform.position);
    }

    private IEnumerator SuperchaseCoroutine(int waitForMove, int waitForSeconds) {
        agent.speed = 6.3f;
        state = BukaState.SUPERCHASING;
        yield return new WaitForSeconds(waitForMove);

        state = BukaState.RESTING;
        agent.speed = 0.2f;

        yield return new WaitForSeconds(waitForSeconds);
        state = BukaState.CHASING;
        agent.speed = 3f;
        SetPlayerAsDestination();
        setupRest = false;
        // Each finished superchase shrinks this by 8: 35, 27, 19, 11, 3, then negative, after
        // which only the rest cycle can start.
        restingDistance -= 8;
    }

    /// <summary>
    /// Chases at speed 3 for 10–29 s, then rests at 0.2 for 15–29 s.
    /// </summary>
    private IEnumerator RestCoroutine(int firstWait, int waitForMove) {
        state = BukaState.CHASING;
        agent.speed = 3f; 
        yield return new WaitForSeconds(firstWait);
        state = BukaState.RESTING;
        agent.speed = 0.2f;
        yield return new WaitForSeconds(waitForMove);
        agent.speed = 3f;
        
        state = BukaState.CHASING;
        setupRest = false;
    }
}
