using UnityEngine;

/// <summary>
/// Empty component that tags the hoop's container object.
/// </summary>
public class HoopContainer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
