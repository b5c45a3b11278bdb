using UnityEngine;

/// <summary>
/// The ball skins on sale. ballTextures and ballPrice are matched by index, which is the ball id.
/// </summary>
public class ShopManager : MonoBehaviour
{
    public Texture2D[] ballTextures;
    public int[] ballPrice;
}
