using UnityEngine;

/// <summary>
/// Lerper 1 places the object maxValue away from its base position and 0 places it at the base.
/// With OutIn false it slides in, and with OutIn true it slides out.
/// </summary>
public class SpawnFromAboveEffect : MonoBehaviour
{

    public float Lerper = 1f;
    public float lerpTime = 0.5f;
    public float maxValue = 60;
    public bool OutIn;

    private float basePositionX;
    float basePositionY;

    // the spawn position is either 0 or 1
    // with 0 we spawn at Y and with 1 we spawn coming from left side
    public int SpawnPosition = 0;

    // Start is called before the first frame update
    void Start()
    {
        if (SpawnPosition == 1)
        {
            // Screen.width is in pixels, so this offset assumes a screen-space position.
            maxValue = -Screen.width;
        }

        basePositionY = transform.position.y;
        basePositionX = transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        // Lerper keeps changing after the move below, so it is clamped again here before use.
        Lerper = Mathf.Clamp(Lerper, 0,  1);

        Vector3 newPos = transform.position;
        if (SpawnPosition == 0)
        {
            newPos.y = Mathf.Lerp(basePositionY, maxValue + basePositionY, Lerper);
        }
        if (SpawnPosition == 1)
        {
            newPos.x = Mathf.Lerp(basePositionX, maxValue + basePositionX, Lerper);
        }

        transform.position = newPos;

        if (!OutIn)
        {
            Lerper -= Time.deltaTime /  lerpTime;
        }
        else
        {
            Lerper += Time.deltaTime /lerpTime;
        }
    }
}
