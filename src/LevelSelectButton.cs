/*
 * Level button that remembers a level's ID, cost and purchase state, and on click tries to buy the
 * level through PlayerData, or shows a message panel.
 */
using UnityEngine;

public class LevelSelectButton : MonoBehaviour
{
    public string ID = "level_suburbs";
    public int Index = 1;
    public int Cost;
    public bool Purchased;
    private PanelMessages _panelMessages;
    private PanelLevels _panelLevels;

    // Use this for initialization
    void Start()
    {
        // Both panels are looked up by scene object name, so renaming either object breaks this
        // lookup.
        _panelMessages = GameObject.Find("PanelMessages").GetComponent<PanelMessages>();
        _panelLevels = GameObject.Find("PanelLevels").GetComponent<PanelLevels>();
    }

    /// <summary>
    /// The child label is only rewritten to the unlock text when the level is not purchased; a
    /// purchased level keeps whatever text the label already had.
    /// </summary>
    public void UpdateValue(bool purchased, int cost, string id)
    {
        Purchased = purchased;
        Cost = cost;
        ID = id;
        UILabel buttonLabel = gameObject.GetComponentInChildren<UILabel>();
        if(!purchased)
        	buttonLabel.text = Localization.Get("button_unlock");
    }

    private void OnClick()
    {
        // PurchaseLevel runs on every click before Purchased is checked. The panel is refreshed
        // only when it returns true and this button was not yet purchased; every other outcome
        // falls through to the not-enough-coins message.
        if (PlayerData.Instance.PurchaseLevel(ID, Cost,Game.Instance.SelectedMode) && !Purchased)
        {
            Purchased = true;
            _panelLevels.UpdateLevel();
        }
        else
        {
            _panelMessages.ShowMessage(Localization.Get("msg_not_enough_coins"));
            // ShowButton adds the close handler once, however many clicks fail.
            _panelMessages.ShowButton();
        }
    }
}
