using UnityEngine;

/// <summary>
/// Handles a tap on the shop grid: a bought ball becomes the ball in use, and an unbought one is
/// bought when the special points cover its price.
/// </summary>
public class Buy : MonoBehaviour
{
    ScoreHandler scoreHandler;

    void Start()
    {
        scoreHandler = FindObjectOfType<ScoreHandler>();
    }

    public void RaycastToBuy(Vector2 screenPoint)
    {
        RaycastHit hit;
        if (!Physics.Raycast(Camera.main.ScreenPointToRay(screenPoint), out hit))
        {
            return;
        }

        ShopItem item = hit.collider.GetComponent<ShopItem>();
        if (item == null)
        {
            return;
        }

        if (item.AlreadyBought)
        {
            scoreHandler.SaveUsingBallID(item.ItemID, item);
        }
        else if (scoreHandler.SpecialScore >= item.Price)
        {
            scoreHandler.BuyItem(item.Price, item.ItemID);
            item.AlreadyBought_Function();
        }
    }
}
