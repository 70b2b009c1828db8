using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Living : MonoBehaviour
{
    public float walkPointRange = 10;
    public float minimalWalkPoint = 5;

    private bool walkPointSet;
    private Vector3 walkPoint;

    public NavMeshAgent agent;
    public LayerMask groundLayer;

    public Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        RaycastHit hit;

        // Snaps the walker 0.2 units above the ground found within 100 units below it.
        if (Physics.Raycast(transform.position, -transform.up, out hit, 100, groundLayer))
        {
            transform.position = new Vector3(hit.point.x, hit.point.y + 0.2f, hit.point.z);
        }
    }

    /* Find a random destination ignore all collides object */
    void SetRandomDestination()
    {

        float randomZ = Random.Range(-walkPointRange, walkPointRange);
        float randomX = Random.Range(-walkPointRange, walkPointRange);
        // The offset adds minimalWalkPoint on each axis, so with 5 and a range of 10 points fall
        // between -5 and +15 from the current spot, biased toward +x and +z.
        walkPoint = new Vector3(transform.position.x + minimalWalkPoint + randomX, transform.position.y, transform.position.z + minimalWalkPoint + randomZ);

        RaycastHit hit;
        // If no ground lies under the point, walkPointSet stays false and Update tries again next
        // frame.
        if (Physics.Raycast(walkPoint, -transform.up, out hit, 100, groundLayer))
        {
            walkPointSet = true;
            agent.enabled = true;
            agent.SetDestination(new Vector3(hit.point.x, hit.point.y + 3, hit.point.z));
        }
    }

    // Update is called once per frame
    void Update()
    {

        var velocity = agent.velocity.magnitude / agent.speed;
        animator.SetFloat("speed", velocity);


        if (walkPointSet)
        {
            // Distance is to the raw walk point, not the grounded destination, so a large height
            // difference may keep this from being reached.
            if (agent.enabled && (transform.position - walkPoint).magnitude < 2f)
            {
                agent.enabled = false;
                // The agent stays off while it waits, so one coroutine starts per walk point;
                // Random.Range on ints gives 1 to 3 seconds.
                StartCoroutine(ResetCoroutine(Random.Range(1, 4)));
            }
        }
        else
        {
            SetRandomDestination();
        }
    }



    /* Wait a random time to re activate Living */
    IEnumerator ResetCoroutine(int waitForSeconds)
    {
        yield return new WaitForSeconds(waitForSeconds);
        walkPointSet = false;
    }
}
