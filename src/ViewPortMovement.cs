using UnityEngine;

public class ViewPortMovement : MonoBehaviour
{
    public float offset = -100;
    public Transform parentReference;

    private Camera camera;
    // Start is called before the first frame update
    void Start()
    {
        camera = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        float parentPosition = parentReference.position.x;
        // The viewport x follows the parent's world X plus offset, while the other rect values
        // stay the same.
        camera.rect = new Rect(parentPosition + offset, camera.rect.y, camera.rect.width, camera.rect.height);
    }
}
