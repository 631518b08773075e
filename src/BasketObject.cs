using UnityEngine;

/// <summary>
/// Marker component used to find the basket root among children.
/// </summary>
public class BasketObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
}
