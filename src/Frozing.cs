/*
 * Counts remainingTime down from timeToFreeze, mirrors the fraction left on slider each frame, and
 * on reaching zero shows frozenText and raises OnFrozen once, guarded by hasBeenFrozen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Frozing : MonoBehaviour
{
    public float timeToFreeze = 5;
    private float remainingTime;

    public Slider slider;
    public GameObject frozenText;

    public delegate void Frozen();
    public event Frozen OnFrozen;

    private bool hasBeenFrozen = false;

    // Use this for initialization
    void Start()
    {
        remainingTime = timeToFreeze;
    }

    // Update is called once per frame
    void Update()
    {
        if (remainingTime > 0)
        {
            remainingTime -= Time.deltaTime;
        }
        else
        {
            if (!hasBeenFrozen)
            {
                frozenText.SetActive(true);

                if (OnFrozen != null)
                {
                    OnFrozen();
                }

                hasBeenFrozen = true;
            }
        }
        // The last decrement can overshoot zero by up to one frame's deltaTime, so this ratio may
        // end slightly below zero.
        slider.value = remainingTime / timeToFreeze;
    }
}
