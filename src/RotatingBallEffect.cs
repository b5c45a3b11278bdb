using UnityEngine;

public class RotatingBallEffect : MonoBehaviour
{
    public float speed = 300f;

    // Update is called once per frame
    void Update()
    {
        // speed is in degrees per second around local X.
        transform.Rotate(speed * Time.deltaTime, 0, 0);
    }
}
