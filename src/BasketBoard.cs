using UnityEngine;

/// <summary>
/// Marker component used to locate the backboard among the basket's children.
/// </summary>
public class BasketBoard : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
}
