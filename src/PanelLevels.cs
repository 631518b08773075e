/*
 * Runs the level-select panel by stepping through GameInventory.Stages with a 1-based
 * _currentLevel and showing whether each level is owned and what it costs. LoadLevel stores the
 * choice in Game.Instance and fades in the loading panel. ShowMenu and HideMenu play tween groups
 * 1 and 2. IsShown is set by Shown, Hidden and HideMenu, and it gates the Escape key in Update.
 */
using UnityEngine;

public class PanelLevels : MonoBehaviour {
    
	public  bool  IsShown = false;

    private PanelMainMenu _panelMainMenu;

    private UILabel   _labelLevelName;

    private GameObject _levelLocked;
	private GameObject _levelCostCoins;

    private GameObject _levelNext;
    private GameObject _levelPrevious;

	private UIButton _buttonArcade;
	private UIButton _buttonTimeAttack;
	private UIButton _buttonOneShotHero;

	private LevelSelectButton _buttonLevelSelect;

	private GameInventory _inventory;

	private UISprite _levelImage;

	/// <summary>
	/// A level number in the range 1 to Stages.Length, where Stages[_currentLevel-1] is the
	/// matching stage.
	/// </summary>
	private int _currentLevel = 1;

    void Start () {

        _inventory = GameObject.Find("GameInventory").GetComponent<GameInventory>();

		_levelImage = gameObject.GetComponentInChildren<LevelMenuPreview>().gameObject.GetComponent<UISprite>();

		_buttonLevelSelect = gameObject.GetComponentInChildren<LevelSelectButton>();

		_levelLocked       = GameObject.Find("LevelLockedSprite");
		_levelCostCoins    = GameObject.Find("LevelCostCoins");

        _levelNext         = GameObject.Find("PanelLevels/ButtonNext");
        _levelPrevious     = GameObject.Find("PanelLevels/ButtonPrevious");

		_labelLevelName    = GameObject.Find("PanelLevels/LevelItemUI/ItemNameLabel").GetComponent<UILabel>();

		_buttonArcade      = GameObject.Find("PanelLevels/ButtonArcade").GetComponent<UIButton>();
		_buttonTimeAttack  = GameObject.Find("PanelLevels/ButtonTimeAttack").GetComponent<UIButton>();
		_buttonOneShotHero = GameObject.Find("PanelLevels/ButtonOneShotHero").GetComponent<UIButton>();

        _panelMainMenu     = GameObject.Find("PanelMainMenu").GetComponent<PanelMainMenu>();
	}

    void Update(){
        if(IsShown == true){
            if(Input.GetKeyDown(KeyCode.Escape)){
                HideMenu();
                _panelMainMenu.ShowMenu();
            }
        }
    }

	public void ShowPreviousLevel(){

        if(_currentLevel > 1){
		    _currentLevel--;
        }
		
		UpdateLevel();
	}

	public void ShowNextLevel(){

        // The upper bound follows Stages.Length, as the Next arrow does.
        if(_currentLevel < _inventory.Stages.Length){
		    _currentLevel++;
        }
		
        UpdateLevel();
	}

    public void StartGame(){

    }

	public void UpdateLevel(){
		  
        // search in list of levels purchased and select our current level.

		System.Collections.Generic.List<PlayerLevelData> levelPurchasedList = null;
		bool  itemPurchased = false;
    
        levelPurchasedList = PlayerData.Instance.LevelsPurchased;
        // Searches the purchased levels by stage ID. With no purchases the level stays locked.
        for(int i=0;i < levelPurchasedList.Count;i++){
			if(levelPurchasedList[i].id.Equals(_inventory.Stages[_currentLevel-1].ID)){
				itemPurchased = true;
				break;
			}
		}

        // Show Next Arrow if more levels.
        // Show Previous Arrow if exists other level in this group.

        _levelNext.SetActive(_currentLevel < _inventory.Stages.Length);
        _levelPrevious.SetActive(_currentLevel > 1);

		// Show UI Select if unlocked or Level Costs if locked.

		_levelLocked.SetActive(!itemPurchased);
		// The select button shows only for locked levels and the game mode buttons only for
		// unlocked ones, so exactly one of the two sets is visible.
		_buttonLevelSelect.gameObject.SetActive(!itemPurchased);

		_buttonLevelSelect.UpdateValue(itemPurchased,_inventory.Stages[_currentLevel-1].Cost,_inventory.Stages[_currentLevel-1].ID);
		_levelCostCoins.GetComponent<UICoins>().UpdateValue(_inventory.Stages[_currentLevel-1].Cost,itemPurchased);

		// Show or Hide game mode buttons

		_buttonArcade.gameObject.SetActive(itemPurchased);
		_buttonTimeAttack.gameObject.SetActive(itemPurchased);
        _buttonOneShotHero.gameObject.SetActive(itemPurchased);
        

		// The coins label is looked up by name on each call rather than kept from Start.
		GameObject.Find("PlayerLevelCoins").GetComponentInChildren<UILabel>().text = PlayerData.Instance.Coins.ToString();

		// Update level picture
		_levelImage.spriteName = "level_0" + _currentLevel.ToString("0");

		// Update level name
		_labelLevelName.text = Localization.Get(_inventory.Stages[_currentLevel-1].ID);
	}

	public void ShowMenu(){

		// Each opening restarts at level 1 and redraws it before the panel slides in.
		_currentLevel = 1;
		UpdateLevel();

		// Only the first child TweenTransform is checked, and it plays after a 0.5 second delay if
		// it is in group 1.
		TweenTransform tmenu = gameObject.GetComponentInChildren<TweenTransform>();
		if(tmenu.tweenGroup == 1){
			tmenu.delay = 0.5f;
			tmenu.ResetToBeginning();
			tmenu.PlayForward();
		}
	}

	public void HideMenu(){
        IsShown = false;
		TweenTransform[] ttransform = gameObject.GetComponentsInChildren<TweenTransform>();
        for(int t=0;t < ttransform.Length;t++){
            // Group 2 tweens take the panel out with no delay.
            if(ttransform[t].tweenGroup == 2){
			    ttransform[t].delay = 0.0f;
			    ttransform[t].ResetToBeginning();
			    ttransform[t].PlayForward();
		    }
        }
	}

    public void Hidden(){
        IsShown = false;
    }

    public void Shown(){
        IsShown = true;
    }

    public void LoadLevel(){
        // PanelLoading.LoadLevel builds the scene name from this 1-based level.
        Game.Instance.SelectedLevel = _currentLevel;
        
        GameObject.Find("PanelLevels").GetComponent<PanelLevels>().HideMenu();
        GameObject.Find("PanelLoading").GetComponent<TweenAlpha>().PlayForward();
    }
}
