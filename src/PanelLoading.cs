/*
 * Fades in the loading overlay and hands scene names to LoadingScreen.Load, either for a level or
 * for the main menu.
 */
using UnityEngine;

public class PanelLoading : MonoBehaviour {

    private UISprite _panelBackground;

	// Use this for initialization
	void Start () {

        gameObject.GetComponent<TweenAlpha>().ResetToBeginning();

        // The HUD background is optional, and ShowLoader skips it when absent.
        if(GameObject.Find("HUDPanelsBackground") != null){
            _panelBackground = GameObject.Find("HUDPanelsBackground").GetComponent<UISprite>();
        }
	}
    
    public void ShowLoader(){

        if(_panelBackground != null){
            _panelBackground.alpha = 1.0f;
        }

        gameObject.GetComponent<TweenAlpha>().PlayForward();   
    }

    public void LoadLevel(){
        // SelectedLevel 2 gives the scene name "scene_02".
        LoadingScreen.Load("scene_0" + Game.Instance.SelectedLevel.ToString());
    }

    public void ReturnToMenu(){
        LoadingScreen.Load("MainMenu");
    }
}
