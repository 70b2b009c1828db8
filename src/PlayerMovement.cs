using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float speed = 3f;
    public Transform dogPosition;
    public Frozing frozing;
    public LoseSequence loseSequence;

    private bool isMoving;
    private bool isDead;

    void Start()
    {
        // Freezing kills the player the same way Buka's touch does.
        frozing.OnFrozen += Die;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 move = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * speed * Time.deltaTime;
        isMoving = !isDead && move.magnitude > 0;

        if (isMoving)
        {
            transform.position += move;
        }
    }

    public bool IsMoving()
    {
        return isMoving;
    }

    /* Return the spot beside the player where the dog walks at foot */
    public Vector3 GetDogPosition()
    {
        return dogPosition.position;
    }

    /* Stops the player for good and starts the lose sequence */
    public void Die()
    {
        isDead = true;
        loseSequence.StartSequence();
    }
}
