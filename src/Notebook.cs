/*
 * Turns input into notebook actions: the horizontal axis flips pages right or left through the
 * AutoFlip on the same object with a page sound, and Jump hides the parent object and invokes
 * onNotebookClose.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class OnNotebookClose : UnityEvent
{
}

public class Notebook : MonoBehaviour
{
    private AutoFlip autoFlip;

    public OnNotebookClose onNotebookClose;

    public AudioSource notebookcloseAudio;
    public AudioSource pageAudio;

    void Start()
    {
        autoFlip = GetComponent<AutoFlip>();
    }

    // Update is called once per frame
    void Update()
    {
        float horizontal = Input.GetAxisRaw("Horizontal");

        if (horizontal > 0 && !autoFlip.IsFlipping)
        {
            autoFlip.FlipRightPage();
            // Checked after FlipRightPage returns, so the sound depends on the page state that
            // call leaves behind, not the state before it.
            if (!autoFlip.IsLastPage)
            {
                pageAudio.Play();
            }
        }

        if (horizontal < 0 && !autoFlip.IsFlipping)
        {
            autoFlip.FlipLeftPage();
            if (!autoFlip.IsFirstPage)
            {
                pageAudio.Play();
            }
        }

        if (Input.GetButtonDown("Jump") && !autoFlip.IsFlipping)
        {
            if (onNotebookClose != null)
            {
                transform.parent.gameObject.SetActive(false);
                onNotebookClose.Invoke();
            }

            notebookcloseAudio.Play();
        }

    }
}
