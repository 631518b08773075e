/*
 * Places the basket and moves its parts back and forth. Each unpaused frame it first copies the
 * pose of an optional BasketPosition object. It then moves the basket along local x within
 * BOUNDS_BASKET of its origin, the board along local y within BOUNDS_BOARD of its start, or both,
 * reversing at each edge. The resulting position becomes the target of the hoop's
 * ConfigurableJoint. Reposition places the whole basket and resets the board, and the power-up
 * methods rescale the hoop and net. ExecuteInEditMode also runs these callbacks in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Basket
{
	[ExecuteInEditMode]
	public class BasketController : MonoBehaviour{

		/// <summary>
		/// The basket's x may range from origin x - 1 to origin x + 1.
		/// </summary>
		private const float BOUNDS_BASKET = 1f;
		/// <summary>
		/// The board's y may range from its start y - 0.5 to its start y + 0.5.
		/// </summary>
		private const float BOUNDS_BOARD = 0.5f;
		
		public GameObject BasketPosition;

		private Vector3 _tempPositionX;
		private Vector3 _tempPositionY;
		private Vector3 _originPosition;
		private Vector3 _backboardOriginPosition;
		private GameObject _hoopContainer;
		private GameObject _hoopTorus;
		private GameObject _hoopNet;
		private InteractiveCloth _netCloth;
		private GameObject _basketBoard;
		private GameObject _basket;
		public bool CanMoveVerticaly;
		public bool CanMoveHorizontaly;
		public float VerticalSpeedFactor = 1.0f;
		public float HorizontalSpeedFactor = 1.0f;
		/// <summary>
		/// Directions are +1 or -1 and start at -1, so the first steps go toward lower x and y.
		/// </summary>
		private int _directionX = -1;
		private int _directionY = -1;
		/// <summary>
		/// The step is taken per frame, so speed depends on frame rate: 0.005 × factor 1 at 60
		/// frames per second is 0.3 units per second.
		/// </summary>
		private float _speed = 0.005f;
		private bool _powerUpActive = false;
		private bool _paused;
		
		void Start () {
			InitObjects();
		}
		
		void Update () {
			
			if(_paused) {
				return;
			}
			
			if(BasketPosition != null) 
			{
				// When set, the BasketPosition object overrides this object's pose every frame.
				this.gameObject.transform.position = BasketPosition.transform.position;
				this.gameObject.transform.rotation = BasketPosition.transform.rotation;
			}
			
			if(CanMoveHorizontaly && CanMoveVerticaly) {
				
				_tempPositionX = _basket.transform.localPosition;
				_tempPositionY = _basketBoard.transform.localPosition;
					
				// The direction flips once the position is at or past a bound, and the step is
				// applied afterwards, so a part can end a frame up to one step beyond the bound.
				if(_basket.transform.localPosition.x <= _originPosition.x - BOUNDS_BASKET || _basket.transform.localPosition.x >= _originPosition.x + BOUNDS_BASKET)
				{
					_directionX *= -1;
				}
				if(_basketBoard.transform.localPosition.y <= _backboardOriginPosition.y - BOUNDS_BOARD || _basketBoard.transform.localPosition.y >= _backboardOriginPosition.y + BOUNDS_BOARD)
				{
					_directionY *= -1;
				}
				
				_tempPositionX.x += _directionX * (_speed * HorizontalSpeedFactor);
				_basket.transform.localPosition = _tempPositionX;
				
				_tempPositionY.y += _directionY * (_speed * VerticalSpeedFactor);
				_basketBoard.transform.localPosition = _tempPositionY;
				
				// The hoop follows the basket across and the board up and down.
				RepositionHoop(new Vector3(_tempPositionX.x, _tempPositionY.y, _tempPositionY.z), false);
				
			} else if(CanMoveHorizontaly) {
				
				_tempPositionX = _basket.transform.localPosition;
				
				if(_basket.transform.localPosition.x <= _originPosition.x - BOUNDS_BASKET || _basket.transform.localPosition.x >= _originPosition.x + BOUNDS_BASKET)
				{
					_directionX *= -1;
				}
				
				_tempPositionX.x += _directionX * (_speed * HorizontalSpeedFactor);
				_basket.transform.localPosition = _tempPositionX;
				
				// In horizontal-only mode, the board is held at its start position.
				_basketBoard.transform.localPosition = _backboardOriginPosition;
				RepositionHoop(_tempPositionX, false);
				
			} else if(CanMoveVerticaly) {
				
				_tempPositionY = _basketBoard.transform.localPosition;
				
				if(_basketBoard.transform.localPosition.y <= _backboardOriginPosition.y - BOUNDS_BOARD || _basketBoard.transform.localPosition.y >= _backboardOriginPosition.y + BOUNDS_BOARD)
				{
					_directionY *= -1;
				}
				
				_tempPositionY.y += _directionY * (_speed * VerticalSpeedFactor);
				_basketBoard.transform.localPosition = _tempPositionY;
				
				RepositionHoop(_tempPositionY, false);
			}
		}
		
		private void OnBallCompleted(List<GameObject> objects){
		
			bool perfect = false;
			bool topShown = false;
			int trigger = 0;
			
			for(int i=0;i<objects.Count;i++) { 
				if(objects[i] != null){
					if(objects[i].name == "HoopCheckUp") {
						topShown = true;
					} else if(objects[i].name =="HoopCheckDown" && topShown) {
						perfect = true;
					} else if(topShown) {
						trigger++;
					}
				}
			}
		}
		
		public void Pause()
		{
			_paused = true;
		}
		
		public void Resume()
		{
			_paused = false;
			// Puts the net cloth back at a fixed local position, with tearFactor raised to 1
			// during the move and set to 0 after. InitObjects, RepositionHoop and the power-up
			// methods repeat the same sequence.
			if(_netCloth) {
				_netCloth.tearFactor = 1f;
				_netCloth.transform.localPosition = new Vector3(0f, -0.781733f, 1.052913f);
				_netCloth.tearFactor = 0f;
			}
		}
		
		public void ActivatePowerUp()
		{
			_powerUpActive = true;
			
			if(_hoopTorus != null) 
			{
				_netCloth.tearFactor =1f;
				_netCloth.transform.localPosition = new Vector3(0f, -0.781733f, 1.052913f);
				// Widens the hoop to 85 and the net to 86 on x and z, with y kept at 75;
				// DeActivatePowerUp returns all three to 75.
				_hoopTorus.gameObject.transform.localScale = new Vector3(85,75,85);
				_hoopNet.gameObject.transform.localScale = new Vector3(86, 75, 86);
				_netCloth.tearFactor =0f;
			}
		}
		
		public void DeActivatePowerUp()
		{
			_powerUpActive = false;
			
			if(_hoopTorus != null){
				_netCloth.tearFactor =1f;
				_netCloth.transform.localPosition = new Vector3(0f, -0.781733f, 1.052913f);
				_hoopTorus.gameObject.transform.localScale = new Vector3(75,75,75);
				_hoopNet.gameObject.transform.localScale = new Vector3(75, 75, 75);
				_netCloth.tearFactor =0f;
			}
		}

		public void Reposition(Vector3 pos, Quaternion rot)
		{
			transform.position = new Vector3(0, 0, 0);
			transform.rotation = new Quaternion();
			transform.position = pos;
			transform.rotation = rot;
			
			// reset for motion
			_originPosition = new Vector3();
			// The board returns to the local position recorded in InitObjects, so the vertical
			// motion restarts from its start.
			if(_basketBoard != null)
			{
				_basketBoard.transform.localPosition = _backboardOriginPosition;
			}
			
			// netRepo = true also resets the net cloth.
			RepositionHoop(pos, true);
		}
		
		private void RepositionHoop(Vector3 pos, bool netRepo)
		{
			var targetPos = pos;
			
			if(_powerUpActive){
				// With the power-up, z becomes z - 1.2z = -0.2z; for example, z = 5 gives -1.
				targetPos.z = targetPos.z - (targetPos.z * 1.2f);	
			}
			
			if(_hoopContainer != null){
				_hoopContainer.GetComponent<ConfigurableJoint>().targetPosition = targetPos;
			}
			
			if(netRepo && _netCloth)
			{
				_netCloth.tearFactor =1f;
				_netCloth.transform.localPosition = new Vector3(0f, -0.781733f, 1.052913f);
				_netCloth.tearFactor =0f;
			}
		}
		
		private void InitObjects()
		{
			// Finds the parts by their marker components. Start must run this before Update, which
			// moves _basket and _basketBoard.
			_basket = GetComponentInChildren<BasketObject>().gameObject;
			
			_hoopContainer = _basket.GetComponentInChildren<HoopContainer>().gameObject;
			_hoopTorus = _basket.GetComponentInChildren<HoopTorus>().gameObject;
			_hoopNet = _basket.GetComponentInChildren<HoopNet>().gameObject;
			_basketBoard = _basket.GetComponentInChildren<BasketBoard>().gameObject;
			
			// Recorded once; the vertical bounds and Reposition both use it.
			_backboardOriginPosition = _basketBoard.transform.localPosition;
			
			_netCloth = GetComponentInChildren<InteractiveCloth>();
			
			GameInventory ginv = GameObject.Find("GameInventory").GetComponent<GameInventory>();
			// The front board takes the material of the board equipped in PlayerData.
			Material m = ginv.GetBoardByID(PlayerData.Instance.EquipedBoard).ItemMaterial;
				
			_basketBoard.GetComponentInChildren<BasketFrontBoard>().gameObject.GetComponent<MeshRenderer>().material = m;
			
			if(_netCloth)
			{
				_netCloth.tearFactor =1f;
				_netCloth.transform.localPosition = new Vector3(0f, -0.781733f, 1.052913f);
				_netCloth.tearFactor =0f;
			}
		}
	}
}
