/*
 * Gives the flag a random 0 to 30 degree tilt about Z once, then each frame sways it about Y and
 * writes number into numberText.
 */
using TMPro;
using UnityEngine;

public class Flag : MonoBehaviour
{
    private bool animDirectionLeft = true;

    private float animAngle;
    private float startAngle;

    public int number = 1;
    public TMP_Text numberText;

    void Start()
    {
        startAngle = Random.Range(0f, 30f);
        transform.Rotate(new Vector3(0, 0, startAngle));
    }

    // Update is called once per frame
    void Update()
    {
        float rotate = (animDirectionLeft ? -1 : 1) * Time.deltaTime;
        animAngle += rotate;

        // At one degree per second, a sweep from -4 to 4 takes about eight seconds.
        if (animAngle < -4 || animAngle > 4)
        {
            animDirectionLeft = !animDirectionLeft;
        }

        transform.Rotate(new Vector3(0, rotate, 0));

        numberText.text = number.ToString();
    }
}
