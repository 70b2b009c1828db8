using UnityEngine;

public class BirdsController : MonoBehaviour
{
    public lb_BirdController birdControl;
    // Start is called before the first frame update
    void Start()
    {
        birdControl = GameObject.Find("_livingBirdsController").GetComponent<lb_BirdController>();
        // SpawnAmount is invoked by name via SendMessage, with 10 as argument.
        birdControl.SendMessage("SpawnAmount", 10);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
