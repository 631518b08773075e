using UnityEngine;

/// <summary>
/// A component with only empty Start and Update methods.
/// </summary>
public class LevelMenuPreview : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
