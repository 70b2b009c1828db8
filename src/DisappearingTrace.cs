/*
 * Fades this object's material once disappearing seconds (6 by default) have passed, lowering the
 * _BaseColor alpha by 0.01 each physics step until it is no longer above zero.
 */
using UnityEngine;

public class DisappearingTrace : MonoBehaviour
{
    Material material;
    public float disappearing = 6f;
    float startTimer;

    void Start() 
    {
        material = gameObject.GetComponent<Renderer>().material;
        startTimer = Time.time;
    }

    void FixedUpdate()
    {
        if (Time.time - startTimer < disappearing)
            return;

        Color fade = material.GetColor("_BaseColor");

        if (fade.a > 0f) {
            fade.a -= 0.01f;
            material.SetColor("_BaseColor", fade);
        }
    }
}
