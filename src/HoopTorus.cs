using UnityEngine;

/// <summary>
/// Empty component that marks the hoop ring object.
/// </summary>
public class HoopTorus : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
