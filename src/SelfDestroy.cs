using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
    public float DestructionTimer = 3;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Destroys its game object once DestructionTimer seconds have passed.
        DestructionTimer -= Time.deltaTime;
        if (DestructionTimer <= 0)
        {
            Destroy(gameObject);
        }
    }
}
