/*
 * A subclass of InventorySelectButton that adds no members.
 */
using UnityEngine;

public class ItemInventorySelectButton : InventorySelectButton
{

}
