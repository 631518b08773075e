/*
 * Drives the inventory screen where the player browses, buys and equips boards and balls.
 * ShowInventory, SwitchView and HideInventory each move the scene camera between CameraPositions
 * with one shared TweenTransform and disable the item buttons first. The tween's finish callback
 * runs UpdateItem, which re-enables the buttons and redraws the current item. Browsing only moves
 * _currentBoardIndex or _currentBallIndex, and _viewBoards decides which of the two every shared
 * method works on. Item data such as ID, cost and material comes from GameInventory, while coins,
 * purchases and equipped IDs live in PlayerData.Instance, which SelectItem writes before
 * redrawing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelInventory : MonoBehaviour {

	public Camera SceneCamera;

    /// <summary>
    /// Index 0 is the camera spot outside the inventory, 1 the boards view and 2 the balls view, so
    /// at least three entries are needed.
    /// </summary>
    public Transform[] CameraPositions;
	public GameObject MainBackground;

    private GameInventory _inventory;
    private PanelMainMenu  _mainMenuPanel;
    private PanelMessages  _panelMessages;

    private UILabel _labelItemName;
    private UILabel _labelCoins;

    private GameObject _buttonBoards;
    private GameObject _buttonBalls;

    private GameObject _boardView;
    private GameObject _ballView;

    private GameObject _itemLocked;
    private GameObject _itemCostCoins;
    
	private GameObject _buttonItemNext;
    private GameObject _buttonItemPrevious;

    private InventorySelectButton _buttonItemSelect;

    /// <summary>
    /// Changes only through Shown, Hidden and HideInventory, since ShowInventory leaves it as is.
    /// UpdateItem reads it to choose between previewing the browsed item and showing the equipped
    /// one.
    /// </summary>
    private bool  _isShown   = false;
    /// <summary>
    /// Indices into GameInventory's Boards and Balls arrays. They start at 0 and are moved to the
    /// equipped items' Index by each HideInventory, so a later opening starts on the equipped
    /// items.
    /// </summary>
    private int   _currentBallIndex;
    private int   _currentBoardIndex;
    /// <summary>
    /// True while the boards view is active.
    /// </summary>
    private bool  _viewBoards = true;
    private string _currentBallID  = "ball_standard";
    private string _currentBoardID = "board_default";

    void Start () {

        // Every lookup is by scene object name or path, so the named objects must exist when Start
        // runs or the chained GetComponent calls throw.
        _inventory = GameObject.Find("GameInventory").GetComponent<GameInventory>();

        _mainMenuPanel = GameObject.Find("PanelMainMenu").GetComponent<PanelMainMenu>();
        _panelMessages = GameObject.Find("PanelMessages").GetComponent<PanelMessages>();

        _labelCoins    = GameObject.Find("PlayerInventoryCoins").GetComponentInChildren<UILabel>();

        _labelItemName = GameObject.Find("PanelInventory/ItemNameLabel").GetComponentInChildren<UILabel>();

        _boardView     = GameObject.Find("BoardFront");
        _ballView      = GameObject.Find("Ball");

        _itemCostCoins = GameObject.Find("ItemCostCoins");

        _itemLocked    = GameObject.Find("ItemLockedSprite");

        _buttonItemSelect = gameObject.GetComponentInChildren<InventorySelectButton>();
        _buttonItemNext   = GameObject.Find("Controls/ButtonNext");
        _buttonItemPrevious  = GameObject.Find("Controls/ButtonPrevious");

        _buttonBoards     = GameObject.Find("ButtonBoards");
        _buttonBalls      = GameObject.Find("ButtonBalls");
            
        _currentBallIndex = 0;
        _currentBoardIndex= 0;

        _currentBallID  = PlayerData.Instance.EquipedBall;
        _currentBoardID = PlayerData.Instance.EquipedBoard;
        
        // This runs with _isShown false and _viewBoards true, so it only sets the board to the
        // equipped one. The two lines below set both meshes explicitly so the ball also gets its
        // equipped material.
        UpdateInventory();

        _boardView.GetComponent<MeshRenderer>().material = _inventory.GetBoardByID(PlayerData.Instance.EquipedBoard).ItemMaterial;
        _ballView.GetComponent<MeshRenderer>().material  = _inventory.GetBallByID(PlayerData.Instance.EquipedBall).ItemMaterial;
    }
    

    public void Update(){
        // Escape acts only while the inventory is shown, and it returns to the main menu.
        if(Input.GetKeyDown(KeyCode.Escape) && (_isShown == true)){
            HideInventory();
            _mainMenuPanel.ShowMenu();
        }
    }

    /// <summary>
    /// SelectItem calls this after every equip or purchase, so the coin count and item state update
    /// at once.
    /// </summary>
    public void UpdateInventory(){
        _labelCoins.text = PlayerData.Instance.Coins.ToString();
        UpdateItem();
    }

    public void Hidden(){
        _isShown = false;
    }

    public void Shown(){
        _isShown = true;
    }

    public void ShowInventory(){
        // The ball's particle effect is stopped and cleared while browsing, and HideInventory
        // plays it again.
        _ballView.GetComponentInChildren<ParticleSystem>().Stop();
        _ballView.GetComponentInChildren<ParticleSystem>().Clear();

        // The browsing indices are not reset here. UpdateItem recomputes both IDs from them once
        // the camera tween finishes.
        _currentBallID  = PlayerData.Instance.EquipedBall;
        _currentBoardID = PlayerData.Instance.EquipedBoard;
        UpdateInventory();

        // The item buttons stay disabled during the one-second camera move and are re-enabled by
        // UpdateItem when the tween finishes.
        _buttonItemNext.GetComponent<UIButton>().isEnabled = false;
        _buttonItemPrevious.GetComponent<UIButton>().isEnabled = false;
        _buttonItemSelect.GetComponent<UIButton>().isEnabled = false;

        _itemLocked.SetActive(false);

        // Each opening starts in the boards view, which matches the camera target
        // CameraPositions[1].
        _viewBoards = true;

        TweenTransform tCamera = SceneCamera.gameObject.GetComponent<TweenTransform>();
        tCamera.from = CameraPositions[0];
        tCamera.to   = CameraPositions[1];
        tCamera.duration = 1.0f;
        // The same camera tween is reused by ShowInventory, SwitchView and HideInventory, so
        // clearing first leaves exactly one UpdateItem callback.
        tCamera.onFinished.Clear();
        tCamera.onFinished.Add(new EventDelegate(UpdateItem));
        // Resetting before Play restarts the tween from the newly set from position even if it
        // already ran.
        tCamera.ResetToBeginning();
        tCamera.Play();


        // Background alpha tweens in group 2 play on opening, and those in group 1 play on
        // closing.
        TweenAlpha[] backgroundTweens = MainBackground.GetComponentsInChildren<TweenAlpha>();
        for(int t=0;t < backgroundTweens.Length;t++){
		    if(backgroundTweens[t].tweenGroup == 2){
			    backgroundTweens[t].ResetToBeginning();
			    backgroundTweens[t].PlayForward();
		    }
		}

		// This panel's group 1 transform tweens slide it in. HideInventory zeroes their duration,
		// so it is set back to one second here before they play.
		TweenTransform[] ttransform = gameObject.GetComponents<TweenTransform>();
        for(int t=0;t < ttransform.Length;t++){
            if(ttransform[t].tweenGroup == 1){
			    ttransform[t].duration = 1f;
			    ttransform[t].ResetToBeginning();
			    ttransform[t].PlayForward();
		    }
        }
    }

    public void HideInventory(){
          
        // The browsing indices move to the equipped items, so the next opening starts on them.
        _currentBallIndex  = _inventory.GetBallByID(PlayerData.Instance.EquipedBall).Index;
        _currentBoardIndex = _inventory.GetBoardByID(PlayerData.Instance.EquipedBoard).Index;

        _currentBallID  = PlayerData.Instance.EquipedBall;
        _currentBoardID = PlayerData.Instance.EquipedBoard;

        // Both meshes go back to the equipped materials, undoing any preview left from browsing.
        _ballView.GetComponent<MeshRenderer>().material  = _inventory.GetBallByID(PlayerData.Instance.EquipedBall).ItemMaterial;
        _boardView.GetComponent<MeshRenderer>().material = _inventory.GetBoardByID(PlayerData.Instance.EquipedBoard).ItemMaterial;

        _ballView.GetComponentInChildren<ParticleSystem>().Play();
        
        _isShown = false;
        _buttonItemNext.GetComponent<UIButton>().isEnabled = false;
        _buttonItemPrevious.GetComponent<UIButton>().isEnabled = false;
        _buttonItemSelect.GetComponent<UIButton>().isEnabled = false;
        _buttonBoards.GetComponent<UIButton>().isEnabled = false;
        _buttonBalls.GetComponent<UIButton>().isEnabled  = false;

        _itemLocked.SetActive (false);

        TweenTransform tmenu = SceneCamera.gameObject.GetComponent<TweenTransform>();
        // The camera starts from whichever view it is at, position 1 for boards or 2 for balls.
        tmenu.from = (_viewBoards == true) ? CameraPositions[1] : CameraPositions[2];
        tmenu.to   = CameraPositions[0];
        tmenu.duration = 1.0f;
        tmenu.onFinished.Clear();
        // _isShown is already false, so this UpdateItem call draws the equipped item instead of
        // the browsed one.
        tmenu.onFinished.Add(new EventDelegate(UpdateItem));
        tmenu.ResetToBeginning();
        tmenu.Play();

        // Group 1 tweens get a zero duration and are not played, while group 2 transform tweens
        // play forward.
        TweenTransform[] ttransform = gameObject.GetComponents<TweenTransform>();
        for(int t=0;t < ttransform.Length;t++){
            if(ttransform[t].tweenGroup == 1){
                ttransform[t].duration = 0f;
		    } 
		    else if(ttransform[t].tweenGroup == 2){
                ttransform[t].ResetToBeginning();
                ttransform[t].PlayForward();
            }
        }


        TweenAlpha[] backgroundTweens = MainBackground.GetComponentsInChildren<TweenAlpha>();
        for(int t=0;t < backgroundTweens.Length;t++){
		    if(backgroundTweens[t].tweenGroup == 1){
			    backgroundTweens[t].ResetToBeginning();
			    backgroundTweens[t].PlayForward();
		    }
		}
    }

    public void SwitchView(){
        _buttonItemNext.GetComponent<UIButton>().isEnabled = false;
        _buttonItemPrevious.GetComponent<UIButton>().isEnabled = false;
        _buttonItemSelect.GetComponent<UIButton>().isEnabled = false;

        _itemLocked.SetActive(false);

        // From and to are chosen before _viewBoards flips below, so they read the old view. From
        // boards the camera goes from 1 to 2, and from balls it goes from 2 to 1.
        TweenTransform tCamera = SceneCamera.gameObject.GetComponent<TweenTransform>();
        tCamera.from = (_viewBoards == true) ? CameraPositions[1] : CameraPositions[2];
        tCamera.to   = (_viewBoards == true) ? CameraPositions[2] : CameraPositions[1];
        tCamera.duration = 1.0f;
        tCamera.onFinished.Clear();
        tCamera.onFinished.Add(new EventDelegate(UpdateItem));
        tCamera.ResetToBeginning();
        tCamera.Play();

        _viewBoards = !_viewBoards;

        // After the flip, the button for the view now shown is disabled and the other one enabled,
        // the same rule UpdateItem applies.
        _buttonBoards.GetComponent<UIButton>().isEnabled = !_viewBoards;
        _buttonBalls.GetComponent<UIButton>().isEnabled  = _viewBoards;
    }

    public void ShowNextItem(){
        if(_viewBoards == true){
            ShowNextBoard();
        }else{
            ShowNextBall();
        }
    }

    public void ShowPreviousItem(){
        if(_viewBoards == true){
            ShowPreviousBoard();
        }else{
            ShowPreviousBall();
        }
    }

    /// <summary>
    /// Items that are already owned or free are equipped at once. Anything else is first bought
    /// through PlayerData, which returns whether the purchase went through.
    /// </summary>
    public void SelectItem(){

        if((_buttonItemSelect.Purchased == true) || (_buttonItemSelect.Cost == 0)){
            if(_viewBoards == true){
                PlayerData.Instance.EquipedBoard = _buttonItemSelect.ItemID;
            }
            else{
                PlayerData.Instance.EquipedBall = _buttonItemSelect.ItemID;
            }
        }
        else{
            bool purchaseStatus;
            if(_viewBoards == true){
                purchaseStatus = PlayerData.Instance.PurchaseBoard(_buttonItemSelect.ItemID,_buttonItemSelect.Cost);
            }
            else{
                purchaseStatus = PlayerData.Instance.PurchaseBall(_buttonItemSelect.ItemID,_buttonItemSelect.Cost);
            }

            // On success the button is marked as purchased and the item is equipped at once. In
            // every other case the not-enough-coins message and its button are shown.
            if((purchaseStatus == true) && (_buttonItemSelect.Purchased == false)){

                _buttonItemSelect.Purchased = true;

                if(_viewBoards == true){
                    PlayerData.Instance.EquipedBoard = _buttonItemSelect.ItemID;
                }
                else{
                    PlayerData.Instance.EquipedBall = _buttonItemSelect.ItemID;
                }
            }
            else{
                _panelMessages.ShowMessage(Localization.Get("msg_not_enough_coins"));
                _panelMessages.ShowButton();
            }
        }

        // Redraws the coins and the item so the lock sprite, cost and selected state match the new
        // PlayerData.
        UpdateInventory();
    }

    private void ShowPreviousBoard(){
        // Indices are clamped to the array. With four boards, Previous at index 0 and Next at
        // index 3 leave the index unchanged, but the item is still redrawn.
        if(_currentBoardIndex > 0){
            _currentBoardIndex--;
        }
        UpdateItem();
    }

    private void ShowNextBoard(){
        if(_currentBoardIndex < (_inventory.Boards.Length-1)){
            _currentBoardIndex++;
        }
        UpdateItem();
    }

    private void ShowPreviousBall(){
        if(_currentBallIndex > 0){
            _currentBallIndex--;
        }
        UpdateItem();
    }

    private void ShowNextBall(){
        if(_currentBallIndex < (_inventory.Balls.Length-1)){
            _currentBallIndex++;
        }
        UpdateItem();
    }

    /// <summary>
    /// Redraws the current item of whichever view _viewBoards selects. It is also the camera
    /// tween's finish callback.
    /// </summary>
    private void UpdateItem(){

        _buttonItemNext.GetComponent<UIButton>().isEnabled = true;
        _buttonItemPrevious.GetComponent<UIButton>().isEnabled = true;
        _buttonItemSelect.GetComponent<UIButton>().isEnabled = true;

        // Disables the button of the view being shown and enables the other one, so only a switch
        // to the other view can be pressed.
        _buttonBoards.GetComponent<UIButton>().isEnabled = (_viewBoards == false);
        _buttonBalls.GetComponent<UIButton>().isEnabled  = (_viewBoards == true);

        // Both IDs are refreshed from their indices, even though only one view is drawn below.
        _currentBoardID = _inventory.GetBoardByIndex(_currentBoardIndex).ID;
        _currentBallID  = _inventory.GetBallByIndex(_currentBallIndex).ID;

        bool itemPurchased = false;
        bool itemSelected  = false;

        if(_viewBoards == true){
            List<PlayerBoardData> itemPurchasedList = PlayerData.Instance.BoardsPurchased;
            string equipedItem = PlayerData.Instance.EquipedBoard;
            itemPurchased = false;
            itemSelected  = (equipedItem.Equals(_currentBoardID) == true);

            // While shown, the browsed board is previewed. Otherwise the equipped board and its
            // name are shown, which HideInventory's callback relies on.
            if(_isShown == true){
                _boardView.GetComponent<MeshRenderer>().material  = _inventory.GetBoardByID(_currentBoardID).ItemMaterial;
                _labelItemName.text = Localization.Get(_currentBoardID);
            }else{
                _boardView.GetComponent<MeshRenderer>().material  = _inventory.GetBoardByID(PlayerData.Instance.EquipedBoard).ItemMaterial;
                _labelItemName.text = Localization.Get(_inventory.GetBoardByID(PlayerData.Instance.EquipedBoard).ID);
            } 

            // Searches the owned boards by id. An empty list leaves the board marked as not
            // purchased.
            for(int i=0;i < itemPurchasedList.Count;i++){
                if(_currentBoardID.Equals(itemPurchasedList[i].id)){
                    itemPurchased = true;
                    break;
                }
            }

            // The arrows hide at the ends: with four boards, index 0 hides Previous and index 3
            // hides Next.
            _buttonItemNext.SetActive(_currentBoardIndex < (_inventory.Boards.Length-1));
            _buttonItemPrevious.SetActive(_currentBoardIndex > 0);

            // The lock sprite shows for any board that is not owned, free ones included, while
            // SelectItem still equips cost-0 items without buying them.
            _itemLocked.SetActive(!itemPurchased);
            _buttonItemSelect.ItemID    = _inventory.GetBoardByID(_currentBoardID).ID;
            _buttonItemSelect.ItemIndex = _currentBoardIndex;
            // Passes the cost, whether the board is owned and whether it is the equipped board.
            _buttonItemSelect.UpdateValue(_inventory.GetBoardByID(_currentBoardID).Cost,itemPurchased,itemSelected);

            _itemCostCoins.GetComponent<UICoins>().UpdateValue(_inventory.GetBoardByIndex(_currentBoardIndex).Cost,itemPurchased);
        }
        else{
            // Follows the same steps as the boards branch, using balls, _currentBallIndex and the
            // ball lists.
            List<PlayerBallData> itemPurchasedList = PlayerData.Instance.BallsPurchased;
            string equipedItem = PlayerData.Instance.EquipedBall;
            itemPurchased = false;
            itemSelected  = (equipedItem.Equals(_currentBallID) == true);

            if(_isShown == true){
                _ballView.GetComponent<MeshRenderer>().material = _inventory.GetBallByID(_currentBallID).ItemMaterial;
                _labelItemName.text = Localization.Get(_currentBallID);
            }else{
                _ballView.GetComponent<MeshRenderer>().material  = _inventory.GetBallByID(PlayerData.Instance.EquipedBall).ItemMaterial;
                _labelItemName.text = Localization.Get(_inventory.GetBallByID(PlayerData.Instance.EquipedBall).ID);
            } 

            for(int i=0;i < itemPurchasedList.Count;i++){
                if(_currentBallID.Equals(itemPurchasedList[i].id)){
                    itemPurchased = true;
                    break;
                }
            }

            _buttonItemNext.SetActive(_currentBallIndex < (_inventory.Balls.Length-1));
            _buttonItemPrevious.SetActive(_currentBallIndex > 0);

            _itemLocked.SetActive(!itemPurchased);

            _buttonItemSelect.ItemID    = _inventory.GetBallByID(_currentBallID).ID;
            _buttonItemSelect.ItemIndex = _currentBallIndex;
            _buttonItemSelect.UpdateValue(_inventory.GetBallByIndex(_currentBallIndex).Cost,itemPurchased,itemSelected);

            _itemCostCoins.GetComponent<UICoins>().UpdateValue(_inventory.GetBallByIndex(_currentBallIndex).Cost,itemPurchased);
        }
    }
}
