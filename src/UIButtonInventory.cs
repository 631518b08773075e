using UnityEngine;

public class UIButtonInventory : MonoBehaviour {

  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }

  /// <summary>
  /// Does nothing when clicked.
  /// </summary>
  private void OnClick() {
   
  }
}
