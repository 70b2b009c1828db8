using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoAndPlay : MonoBehaviour
{
    public GameObject transitionMask;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Each press starts another coroutine; several presses queue several loads of the same
        // scene.
        if (Input.GetButtonDown("Submit"))
        {
            StartCoroutine(GoAndPlayCoroutine());
        }
    }

    private IEnumerator GoAndPlayCoroutine()
    {
        transitionMask.SetActive(true);
        // Four seconds for the transition mask to play before the scene switches.
        yield return new WaitForSeconds(4);

        SceneManager.LoadScene("GameScene");
    }
}
