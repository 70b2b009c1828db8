/*
 * Trigger relay: colliders tagged Living or Clue go to dogAI.TryNotice, and the object named
 * Player goes to dogAI.TryGoBack.
 */
using UnityEngine;

public class BarkCollider : MonoBehaviour
{
    public DogAI dogAI;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Living" || col.gameObject.tag == "Clue")
        {
            dogAI.TryNotice(col);
            Debug.Log("Living");
        }
        if (col.gameObject.name == "Player")
        {
            dogAI.TryGoBack(col);
        }
    }

    /// <summary>
    /// Stay keeps calling TryGoBack on every physics step while Player remains inside, not just on
    /// entry.
    /// </summary>
    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.name == "Player")
        {
            dogAI.TryGoBack(col);
        }
    }
}
