/*
 * Shows loseCanvas two seconds after StartSequence is called, waiting in a coroutine so the caller
 * returns at once.
 */
using System.Collections;
using UnityEngine;

public class LoseSequence : MonoBehaviour
{
    public GameObject loseCanvas;

    public void StartSequence()
    {
        StartCoroutine(StartSequenceCoroutine());
    }

    private IEnumerator StartSequenceCoroutine()
    {
        yield return new WaitForSeconds(2);
        loseCanvas.SetActive(true);
    }
}
