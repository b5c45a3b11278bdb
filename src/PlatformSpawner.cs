/*
 * Builds an endless track by reusing a fixed set of platforms arranged around eight angular slots.
 * QuadrantValues stores each slot's position and rotation, captured at start from the first eight
 * platforms. PlatformSpawner lays the platforms end to end along Z, with each one a single slot
 * away from the previous. Each frame it checks whether the front platform's far end has passed the
 * tracked player; if so, the next frame it moves that platform beyond the last one into a
 * neighbouring slot. Newly placed platforms are pushed outward from their slot so PlatformAI can
 * glide them in.
 */
using UnityEngine;


public static class QuadrantValues
{
    /// <summary>
    /// Indexed by slot value 0–7. InitializePlatforms fills these from the scene layout of the
    /// first eight platforms, so at least eight platforms must exist.
    /// </summary>
    public static Vector3[] QuadrantPositions;
    public static Vector3[] QuadrantRotations;
    public static void InitializeQuadrantValues()
    {
        QuadrantPositions = new Vector3[8];
        QuadrantRotations = new Vector3[8];
    }
}

public class PlatformSpawner : MonoBehaviour
{
    public GameEventsManager gameEventsManager;
    
    public int specialPointProbability = 15;
    public int ChangeColorAfterXPoints = 10;
    public int maxZVariation = 2;
    
    /// <summary>
    /// Number of slots. All slot values wrap modulo this number.
    /// </summary>
    private static int maxQuadrants = 8;
    public static Transform MainCamera;
    public static ScoreHandler scoreHandler;
    public PlatformAI[] AllPlatforms;
    public static Transform PlatformsContainer;
    public static int CurrentQuadrant;
    public static PlatformAI firstPlatform;
    /// <summary>
    /// Set by NeedPooling and consumed by Update on the following frame, so at most one platform is
    /// recycled per frame.
    /// </summary>
    public static bool NeedPoolingNow;

    public string StoreGameURL = "https://play.google.com/store/apps/details?id=com.example.game&hl=en";

    public string FacebookUrl = "https://www.facebook.com/examplegames/";
    public string TwitterURL = "https://twitter.com/ExampleGames";
    void Start()
    {
        MainCamera = gameEventsManager.playerTransform;
        scoreHandler = gameEventsManager.scoreHandler;
        scoreHandler.SetChangeColorXValues(ChangeColorAfterXPoints);
        PlatformsContainer = gameEventsManager.platformsContainer;
        InitializePlatforms();
    }

    // Update is called once per frame
    void Update()
    {
        if (NeedPoolingNow)
        {
            Pool();
            NeedPoolingNow = false;
        }
        else
        {
            NeedPooling();
        }
    }

    /// <summary>
    /// Rotates AllPlatforms left by one so the old front platform becomes the last, then places it
    /// after the previous last one. For example, [A,B,C] becomes [B,C,A], with A positioned after
    /// C.
    /// </summary>
    public void Pool()
    {
        firstPlatform = AllPlatforms[0];
        
        PlatformAI lastPlatform = AllPlatforms[AllPlatforms.Length - 1];

        for (int i = 0; i < AllPlatforms.Length-1; i++)
        {
            AllPlatforms[i] = AllPlatforms[i+1];
        }
        AllPlatforms[AllPlatforms.Length - 1] = firstPlatform;

        SpawnPlatformForward(lastPlatform, firstPlatform);
    }
    
    void SpawnPlatformForward(PlatformAI lastPlatform, PlatformAI platformToshift)
    {
        // Gives a length multiplier from 1 to maxZVariation inclusive, because the int overload of
        // Random.Range excludes its upper bound.
        platformToshift.StretchMesh(Random.Range(1, maxZVariation + 1));
        Vector3 pos = lastPlatform.transform.position;
        // Adds half of each length so the two platforms touch end to end. For example, lengths 4
        // and 2 put the new centre 3 units past the last one.
        pos.z += lastPlatform.BoundZ / 2 + platformToshift.BoundZ / 2;
        platformToshift.transform.position = pos;

        int NewQuadrantValue = lastPlatform.QuadrantValue;
        // Steps one slot either way and wraps. For example, stepping down from slot 0 gives -1,
        // which wraps to 7.
        if (Random.Range(0, 2) == 0)
        {
            NewQuadrantValue--;
        }
        else
        {
            NewQuadrantValue++;
        }

        if (NewQuadrantValue >= maxQuadrants)
        {
            NewQuadrantValue -= maxQuadrants;
        }
        else if (NewQuadrantValue < 0)
        {
            NewQuadrantValue += maxQuadrants;
        }

        platformToshift.QuadrantValue = NewQuadrantValue;

        // The recycled platform is now last in the array, so it is pushed out by the fixed
        // distance for recycled platforms.
        PushPlatformInTheSky(AllPlatforms.Length-1, platformToshift.QuadrantValue, false);
    }

    void NeedPooling()
    {
        Vector3 pos = AllPlatforms[0].transform.position;
        pos.z += AllPlatforms[0].BoundZ / 2;

        // Compares the front platform's far end (its centre plus half its length) with the tracked
        // transform. Once that end is level with or behind it, pooling is requested.
        if (pos.z - MainCamera.position.z <= 0)
        {
            NeedPoolingNow = true;
        }
    }

    #region FirstSpawns
    
    void InitializePlatforms()
    {
        QuadrantValues.InitializeQuadrantValues();

        int newQuadrantValue = 0;
        for (int i = 0; i < AllPlatforms.Length; i++)
        {
            if (i < maxQuadrants)
            {
                QuadrantValues.QuadrantPositions[i] = AllPlatforms[i].transform.position;
                QuadrantValues.QuadrantRotations[i] = AllPlatforms[i].transform.eulerAngles;
            }

            // Computes i modulo maxQuadrants; for example, i = 10 gives 10 - 8 = 2.
            // StartRandomizeQuadrantValues later overwrites every value except index 0's.
            newQuadrantValue = i - (maxQuadrants * (i / maxQuadrants));
            AllPlatforms[i].QuadrantValue = newQuadrantValue;
 
            AllPlatforms[i].transform.parent = PlatformsContainer;
        }

        StartPlatformSetup();
    }

    /// <summary>
    /// Platform 0 keeps its scene position with length 3. Every later platform is chained after the
    /// one before it, in index order.
    /// </summary>
    void StartPlatformSetup()
    {
        StartRandomizeQuadrantValues();

        for (int i = 0; i < AllPlatforms.Length; i++)
        {
            if (i > 0)
            {
                StartSpawnPlatform(i);
            }
            else
            {
                AllPlatforms[i].StretchMesh(3);
            }
            
            
        }
    }

    /// <summary>
    /// The counter rises by one per platform and, on a coin flip, first drops by two, so each
    /// platform lands one slot to either side of the previous one. Platform 0 keeps slot 0, so
    /// platform 1 gets slot 1 or slot -1 wrapped to 7.
    /// </summary>
    void StartRandomizeQuadrantValues()
    {
        CurrentQuadrant = 1;

        for (int i = 1; i < AllPlatforms.Length; i++)
        {
            if (Random.Range(0, 2) == 0)
            {
                CurrentQuadrant -= 2;
            }

            if (CurrentQuadrant >= maxQuadrants)
            {
                CurrentQuadrant -= maxQuadrants;
            }
            else if (CurrentQuadrant < 0)
            {
                CurrentQuadrant += maxQuadrants;
            }

            AllPlatforms[i].QuadrantValue = CurrentQuadrant;
            CurrentQuadrant++;
        }
    }

    void StartSpawnPlatform(int platformIndex)
    {
        AllPlatforms[platformIndex].StretchMesh(Random.Range(1, maxZVariation + 1));
        Transform platformTransform = AllPlatforms[platformIndex].transform;
        Vector3 pos = platformTransform.position;
        // Positions from the previous platform's Z, which is why the platforms must be set up in
        // ascending index order.
        pos.z = AllPlatforms[platformIndex - 1].transform.position.z + AllPlatforms[platformIndex].BoundZ / 2 +
               AllPlatforms[platformIndex - 1].BoundZ / 2;
        platformTransform.position = pos;

        PushPlatformInTheSky(platformIndex, AllPlatforms[platformIndex].QuadrantValue, true);
    }
    
    void PushPlatformInTheSky(int platformIndex, int quadrantValue, bool firstSpawn)
    {
        Transform platformTransform = AllPlatforms[platformIndex].transform;
        float Distance = 0;
        if (firstSpawn)
        {
            // At start, each platform is pushed out by 6 units per index, so later ones begin
            // further away. For example, index 5 starts 30 units out, the same as a recycled
            // platform.
            Distance = 3 * (platformIndex * 2);
        }
        else
        {
            Distance = 30;
        }

        // The int upper bound is exclusive, so the chance is 1 in specialPointProbability + 1;
        // with 15, that is 1 in 16.
        if (Random.Range(0, specialPointProbability+1) == 0)
        {
            // Spawn Life Heart Special in this platform.
            SpawnSpecialPoint(platformTransform, quadrantValue);
        }
        
        // Each slot is pushed along its own outward direction: 0 down, 2 right, 4 up, 6 left. Odd
        // slots move along the diagonal between their neighbours, with each component divided by
        // 1.5.
        if (quadrantValue == 0)
        {
            platformTransform.position  += Vector3.down * Distance;
        }
        if (quadrantValue == 1)
        {
            platformTransform.position  += (Vector3.down * Distance / 1.5f) +
                                           (Vector3.right * Distance / 1.5f);
        }
        if (quadrantValue == 2)
        {
            platformTransform.position  += Vector3.right * Distance;
        }
        if (quadrantValue == 3)
        {
            platformTransform.position  += (Vector3.right * Distance / 1.5f) +
                                           (Vector3.up * Distance / 1.5f);
        }
        if (quadrantValue == 4)
        {
            platformTransform.position  += Vector3.up * Distance;
        }
        if (quadrantValue == 5)
        {
            platformTransform.position  += (Vector3.up * Distance / 1.5f) +
                                           (Vector3.left * Distance / 1.5f);
        }
        if (quadrantValue == 6)
        {
            platformTransform.position  += Vector3.left * Distance;
        }
        if (quadrantValue == 7)
        {
            platformTransform.position  += (Vector3.left * Distance / 1.5f) +
                                           (Vector3.down * Distance / 1.5f);
        }
    }

    void SpawnSpecialPoint(Transform platform, int quadrantValue)
    {
        Transform specialPoint = Instantiate(Resources.Load<GameObject>("SpecialPoint"),  platform.position, platform.rotation).transform;
        // set the childs and values
        specialPoint.parent = platform;
        // For slots 3 through 6 the point sits 0.6 units below the platform along its up axis; for
        // the other slots it sits above.
        if (quadrantValue > 2 && quadrantValue < 7)
        {
            specialPoint.position -= platform.up * 0.6f;
        }
        else
        {
            specialPoint.position += platform.up * 0.6f;
        }
    }
    #endregion

    /// <summary>
    /// Reorders the array so the given platform comes first, then the platforms before it in
    /// reverse, then those after it in order, and lays the track out again from there. For example,
    /// with five platforms and current index 2, the order becomes [2,1,0,3,4].
    /// </summary>
    public void RespawnAll(PlatformAI currentPlatform)
    {
        // If the platform is not in the array, the index stays 0 and the existing order is kept.
        int currentIndex = 0;
        for (int i = 0; i < AllPlatforms.Length; i++)
        {
            if (AllPlatforms[i] == currentPlatform)
            {
                currentIndex = i;
            }
        }

        PlatformAI[] reOrderedPlatforms = new PlatformAI[AllPlatforms.Length];
        
        // set the current platform to the first index of thenew ordered array
        // of platforms
        reOrderedPlatforms[0] = AllPlatforms[currentIndex];

        int reorderingIndex = 0;
        for (int i = currentIndex - 1; i >= 0; i--)
        {
            reorderingIndex += 1;
            reOrderedPlatforms[reorderingIndex] = AllPlatforms[i];
        }
        
        // Then we can assign to the last half of the new ordered platforms array
        // some elements in the same order that they are 
        
        int lastHalfIndex = currentIndex;
        while (reorderingIndex < AllPlatforms.Length - 1)
        {
            lastHalfIndex++;
            if (lastHalfIndex >= AllPlatforms.Length)
            {
                lastHalfIndex = 0;
            }
            reorderingIndex += 1;
            reOrderedPlatforms[reorderingIndex] = AllPlatforms[lastHalfIndex];
        }

        AllPlatforms = reOrderedPlatforms;

        StartPlatformSetup();
    }
}
