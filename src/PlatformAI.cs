/*
 * Holds a platform at the position and rotation of its slot in the shared QuadrantValues tables,
 * chosen by QuadrantValue. Each frame the rotation snaps to the slot, while X and Y glide toward
 * it at 60 units per second and Z stays unchanged. StretchMesh sets the Z scale and caches the
 * rendered length in BoundZ, which the spawner uses to place platforms end to end.
 */
using UnityEngine;
public class PlatformAI : MonoBehaviour
{
    float movementSpeed = 60f;

    public int QuadrantValue;
    public float BoundZ;
    public MeshRenderer meshRenderer;

    public void StretchMesh(int value)
    {
        Vector3 zScaleValue = transform.localScale;
        zScaleValue.z = value;
        transform.localScale = zScaleValue;

        BoundZ = meshRenderer.bounds.size.z;
    }
    
    void Update()
    {
        Vector3 QuadrantPosition =
            new Vector3(QuadrantValues.QuadrantPositions[QuadrantValue].x,
                QuadrantValues.QuadrantPositions[QuadrantValue].y, transform.position.z);
        
        Vector3 QuadrantRotation = QuadrantValues.QuadrantRotations[QuadrantValue];
        
        if (transform.eulerAngles != QuadrantRotation)
        {
            transform.eulerAngles = QuadrantRotation;
        }
        
        if (transform.position != QuadrantPosition)
        {
             transform.position = Vector3.MoveTowards(transform.position, QuadrantPosition, movementSpeed * Time.deltaTime);
        }
    }

    public void ForceReset()
    {
        // Places the platform in slot 0 at Z 0 immediately, skipping the gradual glide.
        QuadrantValue = 0;
        Vector3 QuadrantPosition =
            new Vector3(QuadrantValues.QuadrantPositions[QuadrantValue].x,
                QuadrantValues.QuadrantPositions[QuadrantValue].y, 0);
        
        Vector3 QuadrantRotation = QuadrantValues.QuadrantRotations[QuadrantValue];

        transform.eulerAngles = QuadrantRotation;
        transform.position = QuadrantPosition;
    }

   
}
