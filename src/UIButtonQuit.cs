using UnityEngine;

public class UIButtonQuit : MonoBehaviour {

  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }

  private void OnClick() {
    // Does nothing in the editor; it only closes a built player.
    Application.Quit();
  }
}
