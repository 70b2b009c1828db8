using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class MissingWasFound : UnityEvent
{
}

public class MissingScript : MonoBehaviour
{
    public MissingWasFound OnMissingWasFoundEvent;
    public Canvas winCanvas;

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
        // Matches by exact object name, so the player object must be called "Player".
        if (col.name == "Player")
        {
            OnMissingWasFoundEvent.Invoke();
        }
    }
}
