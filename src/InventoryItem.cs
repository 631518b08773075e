/*
 * A data-only component holding an item's ID, index, cost and material.
 */
using UnityEngine;

public class InventoryItem : MonoBehaviour
{
    public string ID;
    public int Index;
    public int Cost;
    public Material ItemMaterial;

}
