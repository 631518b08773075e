/*
 * Keeps the catalogue of balls, boards and stages and looks items up by ID or index. Balls and
 * Boards are used as set on the component, while Start builds three stages with fixed costs and
 * IDs. Each lookup scans linearly and returns the first match, or null when none matches.
 */
using UnityEngine;

public class GameInventory : MonoBehaviour {
	public InventoryItem[] Balls;

	public InventoryItem[] Boards;

	public InventoryItem[] Stages;

	// Use this for initialization
	void Start () {
		// Any Stages array assigned before Start is replaced here.
		Stages = new InventoryItem[3];
		
		for (int i = 0; i < Stages.Length; i++) {
			Stages[i] = new InventoryItem();
			Stages[i].Index = i;
		}
		
		Stages[0].Cost = 0;
		Stages[1].Cost = 15000;
		Stages[2].Cost = 25000;
		
		Stages[0].ID = "level_suburbs";
		Stages[1].ID = "level_downtown";
		Stages[2].ID = "level_rooftop";
	}
	
	public InventoryItem GetBallByID(string id)
	{
		for (int i = 0; i < Balls.Length; i++) {
			// String Equals compares ordinally and case-sensitively; an item with a null ID throws
			// here.
			if(Balls[i].ID.Equals(id)){
				return Balls[i];
			}
		}
		
		return null;
	}
	
	public InventoryItem GetBoardByID(string id)
	{
		for (int i = 0; i < Boards.Length; i++) {
			if(Boards[i].ID.Equals(id)){
				return Boards[i];
			}
		}
		
		return null;
	}
	
	public InventoryItem GetBallByIndex(int index)
	{
		for (int i = 0; i < Balls.Length; i++) {
			if(Balls[i].Index == index){
				return Balls[i];
			}
		}
		
		return null;
	}
	
	public InventoryItem GetBoardByIndex(int index)
	{
		for (int i = 0; i < Boards.Length; i++) {
			if(Boards[i].Index == index){
				return Boards[i];
			}
		}
		
		return null;
	}
}
