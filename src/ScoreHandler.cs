/*
 * Holds the run score and the persistent totals: high score, special-point currency, games played,
 * chosen ball and unlocked balls. These are loaded from PlayerPrefs in Awake and written back
 * whenever they change. Points also drive the colour cycle, giving the light manager a new target
 * colour every few points. Bought ball IDs are stored as a comma-terminated list.
 */
using UnityEngine;

public class ScoreHandler : MonoBehaviour
{
    public int Score;
    public int HighScore;
    public int SpecialScore;

    public int GamesPlayed;
    
    /// <summary>
    /// Static, so the value set by the spawner applies to every instance.
    /// </summary>
    public static int ChangeColorEachXPoints;
    public int ColorChangeValue;
    public LightManager lightManager;

    public int CurrentUsingBallID;

    public System.Action<ShopItem> BallSelected;

    public string Balls_Unlocked = "0,";

    private void Awake()
    {
        HighScore = PlayerPrefs.GetInt("HighScore");
        SpecialScore = PlayerPrefs.GetInt("SpecialScore");
        GamesPlayed = PlayerPrefs.GetInt("GamesPlayed");
        CurrentUsingBallID = PlayerPrefs.GetInt("UsingBall");
        Load_BallsUnlocked();
    }

    private void Update()
    {
        if (Score > HighScore)
        {
            HighScore = Score;
            PlayerPrefs.SetInt("HighScore", HighScore);
        }
    }

    public void AssignPoint()
    {
        Score++;
        ColorChangeValue++;
        // The counter must exceed the threshold, so with a value of 10 the colour changes on every
        // 11th point.
        if (ColorChangeValue > ChangeColorEachXPoints)
        {
            ColorChangeValue = 0;
            lightManager.ChangeTargetColor();
        }
    }

    public void AssignSpecialPoint(int coin = 1)
    {
        Score += coin;
        SpecialScore += coin;
        PlayerPrefs.SetInt("SpecialScore", SpecialScore);
    }

    public void GamesPlayed_AddScore()
    {
        GamesPlayed += 1;
        PlayerPrefs.SetInt("GamesPlayed", GamesPlayed);
    }
    
    public void SetChangeColorXValues(int value)
    {
        ChangeColorEachXPoints = value;
    }

    // We can receive here the type of color to unlock and set it as save data.
    public void BuyItem(int value, int itemId) 
    {
        SpecialScore -= value;
        PlayerPrefs.SetInt("SpecialScore", SpecialScore);

        // Appends "id," so the string stays comma-terminated. For example, "0," becomes "0,3,".
        Balls_Unlocked += itemId + ",";
        Save_BallsUnlocked();
    }
    
    public void Save_BallsUnlocked()
    {
        PlayerPrefs.SetString("Balls_Unlocked", Balls_Unlocked);
    }

    public void Load_BallsUnlocked()
    {
        string numbers = PlayerPrefs.GetString("Balls_Unlocked");
        // An empty stored string means nothing has been saved yet, so the default "0," (ball 0
        // unlocked) is kept.
        if (numbers != "")
        {
            Balls_Unlocked = numbers;
        }
    }
    
    public void SaveUsingBallID(int id, ShopItem item)
    {
        CurrentUsingBallID = id;
        PlayerPrefs.SetInt("UsingBall", CurrentUsingBallID);

        // Notifies listeners only when at least one is subscribed.
        BallSelected?.Invoke(item);
        
    }
}
