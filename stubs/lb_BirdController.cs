// Replaces the asset-store lb_BirdController script, written from its caller: SpawnAmount(n),
// sent by name, creates n bird objects under the controller.
using UnityEngine;

public class lb_BirdController : MonoBehaviour
{
    void SpawnAmount(int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            new GameObject("lb_bird").transform.parent = transform;
        }
    }
}
