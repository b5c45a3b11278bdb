/*
 * Slides this object along X between its starting X and a fixed switch X, driven each frame by the
 * public switchMenu flag. A 0–1 blend factor moves at switchSpeed per second, so a full slide
 * takes half a second. Finishing the slide home resets the shared active-menu index to 0.
 */
using UnityEngine;

public class CameraSwitchMenuView : MonoBehaviour
{
    #region DIRTY-GOD-MODE ENABLED.

    private float startXValue;
    private float switchXValue = -20;

    public bool switchMenu;

    /// <summary>
    /// Blend factor: 0 is startXValue and 1 is switchXValue. MoveCamera keeps it in that range.
    /// </summary>
    private float lerper;
    private float switchSpeed = 2f;
    private Vector3 objectPosition;

    GameEventsManager gameEventsManager;
    
    private void Awake()
    {
        startXValue = transform.position.x;
    }

    // Start is called before the first frame update
    void Start()
    {
        gameEventsManager = FindObjectOfType<GameEventsManager>();
    }

    // Update is called once per frame
    void Update()
    {
        objectPosition = transform.position;
        if (switchMenu && objectPosition.x != switchXValue)
        {
            MoveCamera(true);
        }

        if (!switchMenu && objectPosition.x != startXValue)
        {
            MoveCamera(false);

            // Lerp at factor 0 returns exactly startXValue, so this fires in the frame the slide
            // home finishes.
            if (objectPosition.x == startXValue && gameEventsManager.ActiveMenu != 0)
            {
                gameEventsManager.ActiveMenu = 0;
            }
        }

        transform.position = objectPosition;
    }

    void SubmitGameDataAfferent(int type)
    {
    }
    
    void MoveCamera(bool left)
    {
        if (left)
        {
            lerper += Time.deltaTime * switchSpeed;
        }
        else
        {
            lerper -= Time.deltaTime * switchSpeed;
        }

        lerper = Mathf.Clamp(lerper, 0f, 1f);
        objectPosition.x = Mathf.Lerp(startXValue, switchXValue, lerper);
    }
    
    #endregion
}
