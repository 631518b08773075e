/*
 * Slides the help panel in and out, and lets Escape close it and bring back the main menu.
 * ShowHelp plays the child position tweens in group 1 after 0.5 s, and HideHelp plays group 2 at
 * once. _isShown only becomes true through Shown, so Escape does nothing before that.
 */
using UnityEngine;

public class PanelHelp : MonoBehaviour 
{
	private PanelMainMenu _panelMainMenu;
	private bool _isShown;

	// Use this for initialization
	void Start () 
	{
		_panelMainMenu = GameObject.Find("PanelMainMenu").GetComponent<PanelMainMenu>();
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if (_isShown && Input.GetKeyDown(KeyCode.Escape)) 
		{
			HideHelp();
			_panelMainMenu.ShowMenu();
		}
	}

	public void ShowHelp()
	{
		var tweens = gameObject.GetComponentsInChildren<TweenPosition>();

		for (int i = 0; i < tweens.Length; i++) {
			if (tweens[i].tweenGroup == 1) {
				tweens[i].delay = 0.5f;
				tweens[i].ResetToBeginning();
				tweens[i].PlayForward();
			}
		}
	}
	
	public void HideHelp()
	{
		_isShown = false;

		var tweens = gameObject.GetComponentsInChildren<TweenPosition>();
		
		for (int i = 0; i < tweens.Length; i++) {
			if (tweens[i].tweenGroup == 2) {
				tweens[i].delay = 0f;
				tweens[i].ResetToBeginning();
				tweens[i].PlayForward();
			}
		}
	}

	public void Hidden()
	{
		_isShown = false;
	}

	public void Shown()
	{
		_isShown = true;
	}
}
