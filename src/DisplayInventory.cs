using UnityEngine;

/// <summary>
/// Holds no behaviour; the inventory refresh is done by PanelInventory.UpdateInventory.
/// </summary>
public class DisplayInventory : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
