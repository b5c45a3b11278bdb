using UnityEngine;

/// <summary>
/// One ball of the shop grid. It shows its skin, knows whether it is bought, and shows as in use
/// when ScoreHandler selects it.
/// </summary>
public class ShopItem : MonoBehaviour
{
    public int ItemID;
    public int Price;
    public bool AlreadyBought;
    public bool InUse;

    void Start()
    {
        FindObjectOfType<ScoreHandler>().BallSelected += SelectItem;
    }

    public void SetTexture(Texture2D texture, int id, int price)
    {
        GetComponent<MeshRenderer>().material.mainTexture = texture;
        ItemID = id;
        Price = price;
    }

    public void AlreadyBought_Function()
    {
        AlreadyBought = true;
    }

    public void ActivateShopItem()
    {
        InUse = true;
    }

    // Only the item handed over stays in use.
    void SelectItem(ShopItem item)
    {
        if (item == this)
        {
            ActivateShopItem();
        }
        else
        {
            InUse = false;
        }
    }
}
