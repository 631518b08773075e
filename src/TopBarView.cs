/*
 * In debug builds, creates three buttons from a prefab, anchored top-left, that add coins, reset
 * coins or clear the inventory through PlayerData. Each button gets two click delegates: first its
 * action, then UpdateUI, which refreshes the inventory and level panels.
 */
using UnityEngine;

public class TopBarView : MonoBehaviour {
  public GameObject buttonPrefab;

  private GameObject btnAddCoins;
  private GameObject btnResetCoins;
  private GameObject btnClearInventory;

  // Use this for initialization
  void Start() {
    // Outside debug builds no buttons are created and the three fields stay null.
    if (Debug.isDebugBuild) {
      //add coins button
      btnAddCoins = (GameObject) Instantiate(buttonPrefab);
      UIAnchor uia = btnAddCoins.AddComponent<UIAnchor>();
      uia.side = UIAnchor.Side.TopLeft;
      // All three buttons share x offset 0.15 and step down by 0.05 in y (-0.1, -0.15, -0.2), so
      // they stack in a column.
      uia.relativeOffset.x = 0.15f;
      uia.relativeOffset.y = -0.1f;
      // Delegates bind by method name string, so renaming AddCoins or UpdateUI breaks the binding.
      // The action is added before UpdateUI so the refresh sees the changed data.
      btnAddCoins.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "AddCoins"));
      btnAddCoins.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "UpdateUI"));
      btnAddCoins.GetComponentInChildren<UILabel>().text = "Add coins";

      //clear coins button
      btnResetCoins = (GameObject) Instantiate(buttonPrefab);
      UIAnchor uia2 = btnResetCoins.AddComponent<UIAnchor>();
      uia2.side = UIAnchor.Side.TopLeft;
      uia2.relativeOffset.x = 0.15f;
      uia2.relativeOffset.y = -0.15f;
      btnResetCoins.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "ClearCoins"));
      btnResetCoins.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "UpdateUI"));
      btnResetCoins.GetComponentInChildren<UILabel>().text = "Reset coins";

      btnClearInventory = (GameObject) Instantiate(buttonPrefab);
      UIAnchor uia3 = btnClearInventory.AddComponent<UIAnchor>();
      uia3.side = UIAnchor.Side.TopLeft;
      uia3.relativeOffset.x = 0.15f;
      uia3.relativeOffset.y = -0.2f;
      btnClearInventory.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "ClearInventory"));
      btnClearInventory.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "UpdateUI"));
      btnClearInventory.GetComponentInChildren<UILabel>().text = "Reset inv.";
    }
  }
  
  // Update is called once per frame
	void Update () {
	
	}

  public void AddCoins() {
    // Credits a fixed 5000 coins per click through CoinsEarned.
    PlayerData.Instance.CoinsEarned(5000);
  }

  public void ClearCoins() {
    PlayerData.Instance.ClearCoins();
  }

  public void ClearInventory() {
    PlayerData.Instance.ClearInventory();
  }

  /// <summary>
  /// Finds the panels by GameObject name on every call, so objects named PanelInventory and
  /// PanelLevels must exist in the scene.
  /// </summary>
  private void UpdateUI() {
    PanelInventory panelInventory = GameObject.Find("PanelInventory").GetComponent<PanelInventory>();
    panelInventory.UpdateInventory();
    PanelLevels panelLevels = GameObject.Find("PanelLevels").GetComponent<PanelLevels>();
    panelLevels.UpdateLevel();
  }
}
