/*
 * Holds one inventory item's button state and sets its label text from the cost, purchase and
 * equip flags.
 */
using UnityEngine;

public class InventorySelectButton : MonoBehaviour
{
    public string ItemID;
    public int ItemIndex;
    public int Cost;
    public bool Purchased;

    private UILabel _buttonLabel;

    // Use this for initialization
    void Start()
    {
        // UpdateValue writes to this cached label, so UpdateValue has to be called after Start.
        _buttonLabel = gameObject.GetComponentInChildren<UILabel>();
    }

    /// <summary>
    /// The label shows the unlock text when the item costs something and isn't purchased, otherwise
    /// the selected text when equipped, otherwise the select text when purchased. A free,
    /// unpurchased, unequipped item keeps its previous text. The equipped flag is not stored.
    /// </summary>
    public void UpdateValue(int cost, bool purchased, bool equipped)
    {
        Cost = cost;
        Purchased = purchased;
        if (cost > 0 && !purchased)
        {
            _buttonLabel.text = Localization.Get("button_unlock");
        }
        else
        {
            if (equipped)
            {
                _buttonLabel.text = Localization.Get("button_selected");
            }
            else
            {
                if (purchased)
                {
                    _buttonLabel.text = Localization.Get("button_select");
                }
            }
        }
    }
}
