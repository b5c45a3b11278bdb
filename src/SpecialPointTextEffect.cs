using UnityEngine;

public class SpecialPointTextEffect : MonoBehaviour
{
    public ColorFadeEffect specialPoint_FadeFX;

    public float UpSpeed = 50;
    
    // Start is called before the first frame update
    void Start()
    {
        // Starts fully transparent until TriggerSpecialEffect is called.
        specialPoint_FadeFX.TriggerFading(0,0, 1);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.up * Time.deltaTime * UpSpeed;
    }

    public void TriggerSpecialEffect(Vector3 TargetPosition)
    {
        // Converts a world point to screen pixels and keeps this object's own z.
        Vector3 translatedVector = Camera.main.WorldToScreenPoint(TargetPosition);
        transform.position = new Vector3(translatedVector.x, translatedVector.y, transform.position.z);
        specialPoint_FadeFX.TriggerFading(1,0, 0.8f);
    }

    
}
