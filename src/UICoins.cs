/*
 * Shows the coin price of a locked item, or hides itself when the item is free or already
 * purchased.
 */
using UnityEngine;

public class UICoins : MonoBehaviour
{
    public UILabel CoinsLabel;

    public void UpdateValue(int cost, bool purchased)
    {
        if (cost > 0 && !purchased)
        {
            gameObject.SetActive(true);
            CoinsLabel.gameObject.SetActive(true);
            // The "0,000" format pads to four digits with the culture's group separator, so 2500
            // shows as 2,500 and 50 as 0,050.
            CoinsLabel.text = cost.ToString("0,000");
        }
        else
        {
            gameObject.SetActive(false);
            CoinsLabel.gameObject.SetActive(false);
        }
    }
}
