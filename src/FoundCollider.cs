using UnityEngine;

public class FoundCollider : MonoBehaviour
{

    public DogAI dogAI;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider col)
    {
        // Both checks run independently; the DogAI methods ignore the call unless the dog is
        // chasing.
        if (col.gameObject.tag == "Living")
        {
            Debug.Log("GO FOR LIVING");
            dogAI.GoForLiving(col);
        }

        if (col.gameObject.tag == "Clue")
        {
            Debug.Log("GO FOR CLUE");
            dogAI.FoundClue(col);
        }
    }

    private void OnTriggerStay(Collider col)
    {
        // Staying near the player keeps recalling the dog, so it leaves Found or Waiting once the
        // player comes close.
        if (col.gameObject.name == "Player")
        {
            dogAI.CallAtFoot();
        }
    }
}
