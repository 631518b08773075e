using UnityEngine;
using Soomla.Profile;

public class UIButtonShare : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  /// <summary>
  /// Does nothing when called; sharing goes through UIButtonSocialShare.
  /// </summary>
  public void Share() {
  }
}
