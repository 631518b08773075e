using UnityEngine;

public class UIButtonMainMenu : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    /// <summary>
    /// Shows the loader first; GameObject.Find misses inactive objects, so the panels are hidden
    /// after that.
    /// </summary>
    void OnClick()
    {
        GameObject.Find("PanelLoading").GetComponent<PanelLoading>().ShowLoader();
        GameObject.Find("PanelHUD").SetActive(false);
        GameObject.Find("PanelGameOver").SetActive(false);
        GameObject.Find("PanelPause").SetActive(false);
    }
}
