using UnityEngine;

/// <summary>
/// Holds the scene references that the spawner and the menus read, and the menu on screen.
/// </summary>
public class GameEventsManager : MonoBehaviour
{
    // 0 is the game view. CameraSwitchMenuView sets it back to 0 when the camera returns.
    public int ActiveMenu;

    public Transform playerTransform;
    public ScoreHandler scoreHandler;
    public Transform platformsContainer;
}
