using UnityEngine;

/// <summary>
/// Shop grid of ball skins laid out in two columns under the first platform. The camera scrolls up
/// and down over the grid, and a short tap buys the item under the finger.
/// </summary>
public class GameShop : MonoBehaviour
{
    // First platform Game Object instance.
    public GameObject firstPlatform;

    // Buy section will call the script to handle the buy process when user taps on item and confirm the buy
    public Buy buyScript;

    public ShopManager shopManager;
    public ScoreHandler scoreHandler;
    
    private int numberOfPlatforms;

    
    private int columns = 2;
    
    // The main camera will get the target actions of this script
    public Transform cameraView;
    float camStartY;
    float camStartZ;
    float camEndY;
    float camEndZ;
    
    // Offset in X between columns of shop items
    public float offsetx = 2.5f;
    // Offset in Z between rows of shop items
    public float varz = 0.5f;
    // Proportional values to calculate variation of potition in Y values for each new shop item
    public float camOffsetY = 0.8f;
    public float camOffsetZ = -4.8f;

    // swipe speed which is just a value that gets in the lerp function for movement stuffs.
    float swipeSpeed = 0.05f;
    public float vary = 1.55f;


    #region HoldsFeatures

    // Using the lerper in the Update function we update it in each frame to seeker variable for camera
    public float lerper;


    Vector2 currentPosition;
    Vector2 deltaPosition;
    Vector2 lastPosition;
    

    Vector2 Scroll_currentPosition;
    Vector2 Scroll_deltaPosition;
    Vector2 Scroll_lastPosition;

    private float maxHoldTime = 0.12f;
    
    #endregion

    private float lerpPower;

    float HoldTimer;
    float holdYvariation;

    ShopItem[] shopItems;
    
    private void Start()
    {
        camStartY = cameraView.transform.position.y;
        camStartZ = cameraView.transform.position.z;

        // There is one shop item per entry in ballTextures, so ballPrice needs at least as many
        // entries.
        numberOfPlatforms = shopManager.ballTextures.Length;
        shopItems = new ShopItem[numberOfPlatforms];
        
        GeneratePlatforms();

        // The script starts disabled, so no touch input is read until something enables it.
        enabled = false;
    }

    private void Update()
    {
        #region Our Scroll Function ( Scroll in Up and Down && Buy when Tap on items )

        if (Input.GetMouseButtonDown(0))
        {
            Scroll_deltaPosition = Input.mousePosition;
            Scroll_lastPosition = Input.mousePosition;
            Scroll_currentPosition = Input.mousePosition;
            HoldTimer = 0;
        }

        // While the player is holding, the list follows the finger
        if (Input.GetMouseButton(0))
        {
            ScrollDelta();
            deltaPosition = Input.mousePosition;
            lastPosition = Input.mousePosition;
            currentPosition = Input.mousePosition;

            // Dragging moves lerper directly. Dividing by half the item count (integer division,
            // so 7 items gives 3) makes one finger distance cover a similar share of a longer
            // list.
            lerper -= Scroll_deltaPosition.y / (numberOfPlatforms / 2) * swipeSpeed * Time.deltaTime * 25;
            // Momentum drains while the finger is down, so releasing after a slow drag does not
            // fling the list.
            lerpPower = Mathf.MoveTowards(lerpPower, 0, swipeSpeed * Time.deltaTime / (numberOfPlatforms / 2) * 10);
            HoldTimer += Time.deltaTime;
        }

        if (Input.GetMouseButtonUp(0))
        {
            SwipeDelta();
            // A tap is a release within maxHoldTime where both tracked vertical deltas are equal.
            if (HoldTimer < maxHoldTime)
            {
                // A short hold without movement is a tap
                if (deltaPosition.y == Scroll_deltaPosition.y)
                {
                    // TAP conditions
                    Buy(Input.mousePosition);
                }
            }

            // keep the list moving for a while after the finger is released
            // by adding the delta power to the current lerp power 
            lerpPower -= deltaPosition.y / (numberOfPlatforms / 2) * Time.deltaTime * swipeSpeed * 40;
            HoldTimer = 0;
        }

        // Momentum decays every frame and is then clamped. With 10 items the bound is 0.05 / 5 * 5
        // = 0.05, so lerper moves at most 0.05 per frame.
        lerpPower = Mathf.MoveTowards(lerpPower, 0, Time.deltaTime * swipeSpeed / (numberOfPlatforms / 2) * 3.0f);
        float boundLerpPower = swipeSpeed / (numberOfPlatforms / 2) * 5f;
        lerpPower = Mathf.Clamp(lerpPower, -boundLerpPower,  boundLerpPower);
        lerper += lerpPower;

        // lerper is clamped between 0 and 1 so its between the mix and max values of the Platform Moving System
        //with this we remain in the boundaries but can move between the lerper values and get the Y values from our camera 
        lerper = Mathf.Clamp(lerper, 0, 1);

        Vector3 camPos = cameraView.transform.position;
        // lerper 0 shows the first row and lerper 1 shows camEndY, which GeneratePlatforms sets.
        camPos.y = Mathf.Lerp(camStartY, camEndY, lerper);
        cameraView.transform.position = camPos;
        #endregion
    }

    #region Delta-Position (calculates the finger movements in each frame)

    private void SwipeDelta()
    {
        currentPosition = Input.mousePosition;
        deltaPosition = currentPosition - lastPosition;
        lastPosition = currentPosition;
    }

    private void ScrollDelta()
    {
        Scroll_currentPosition = Input.mousePosition;
        Scroll_deltaPosition = Scroll_currentPosition - Scroll_lastPosition;
        Scroll_lastPosition = Scroll_currentPosition;
    }

    #endregion


    void Buy(Vector2 buyCoordinates)
    {
        buyScript.RaycastToBuy(buyCoordinates);
    }


    /// <summary>
    /// firstPlatform already fills column 0 of row 0, so the clones start at column 1. With offsetx
    /// 2.5 the first clone sits at x + 2.5 in row 0, the next at x + 0 in row 1, and so on.
    /// </summary>
    public void GeneratePlatforms()
    {
        //  GeneratingMethod with offsets added by columns and rows
        int column = 1;
        int row = 0;
        //  set the first Platform.
        shopItems[0] = firstPlatform.GetComponentInChildren<ShopItem>();
        //  Generating other platforms
        for (int i = 0; i < numberOfPlatforms - 1; i++)
        {
            // Inizialize the platform instance with instantiate of the first platform
            var platform = Instantiate(firstPlatform, firstPlatform.transform.position,
                firstPlatform.transform.rotation);

            shopItems[i + 1] = platform.GetComponentInChildren<ShopItem>();
            platform.transform.parent = transform;
            
            Vector3 platPos = platform.transform.position;
            platPos.x = platPos.x + offsetx * column;
            platPos.y = platPos.y - row * vary;
            platPos.z = platPos.z - row * varz;
            platform.transform.position = platPos;

            column += 1; //  update each  index increasing and checking if we have filled the column limits
            // then start feeding the other row with platforms
            if (column == columns)
            {
                column = 0;
                row += 1;
            }

            // The camera scrolling limit in y is taken from this platform's row
            if (i == numberOfPlatforms - 6)
            {
                // The scroll end is taken from the clone at i == numberOfPlatforms - 6. With fewer
                // than 6 items this never runs and camEndY keeps its default.
                camEndY = platPos.y + camOffsetY;
                camEndZ = platPos.z + camOffsetZ;
            }
        }

        AssignBallTextures();
    }

    void AssignBallTextures()
    {
        // Balls_Unlocked is a comma-separated list ending in a comma, such as "0,3,". Split leaves
        // an empty last entry, which the loop stops before, so that slot of items_Int stays 0.
        string[] items = scoreHandler.Balls_Unlocked.Split(',');
        int[] items_Int = new int[items.Length];
        for (int i = 0; i < items.Length - 1; i++)
        {
            items_Int[i] = int.Parse(items[i]);
        }


        for (int i = 0; i < shopItems.Length; i++)
        {
            // Texture, id and price are matched by the same index.
            shopItems[i].SetTexture(shopManager.ballTextures[i], i, shopManager.ballPrice[i]);
        }

        foreach (var values in items_Int)
        {
            shopItems[values].AlreadyBought_Function();
        }

        int usingID = scoreHandler.CurrentUsingBallID;
        // The saved ball id must be below the item count.
        shopItems[usingID].ActivateShopItem();
    }
}
