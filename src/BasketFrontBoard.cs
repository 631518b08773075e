using UnityEngine;

/// <summary>
/// Marker component used to find the front board mesh for the equipped board material.
/// </summary>
public class BasketFrontBoard : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
}
