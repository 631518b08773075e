/*
 * Controls one throw of the ball: it aims while resting, launches when the catapult fires
 * ThrowBall, records what it touches in flight and reports when the throw ends. Start finds the
 * catapult, HUD, level manager and path renderer by object name and subscribes to the catapult. A
 * throw ends when the ball touches the floor, enters the HoopCheckDown trigger, or stays
 * ResetCounter seconds in the air. Each way calls NotifyBallCompleted once and clears the list,
 * and _completed blocks further recording until Reposition.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Ball
{	
	public class BallController : MonoBehaviour {

		private BallCatapultController _catapult;
		private PanelHUD _hud;
		private LevelManager _levelManager;

		private bool _isInAir;
		
		/// <summary>
		/// The objects hit during the current throw, in order. The same list is passed to the
		/// listeners and then cleared, so they must read it during the call.
		/// </summary>
		private List<GameObject> _collisionObjects;
		
		private Vector3 _initialPosition;
		private Quaternion _initialRotation;
		private Vector3 _currentVelocity;
		private Vector3 _currentAngularVelocity;
		private Vector3 _currentPosition;
		private Quaternion _currentRotation;
		/// <summary>
		/// Flight timeout in seconds, counted down in Update and restored to 5 when it expires or
		/// on Reposition.
		/// </summary>
		public float ResetCounter = 5.0f;

		private bool _reset;
		private bool _completed;
		
		private BallPathRenderer _pathRenderer;
		
		private AudioSource _bounceFloorSound;
		public AudioSource BounceRimSound;
		public AudioSource BounceBoardSound;
		
		void Start () {
			_catapult = GameObject.Find("ButtonBallCatapult").GetComponent<BallCatapultController>();
			_hud = GameObject.Find("PanelHUD").GetComponent<PanelHUD>();
			_levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
			_pathRenderer = GameObject.Find("BallPathRenderer").GetComponent<BallPathRenderer>();
			
			_collisionObjects = new List<GameObject>();
			
			_bounceFloorSound = gameObject.GetComponent<AudioSource>();
			
			// Gravity stays off while resting, so the ball holds its launch point until thrown.
			gameObject.rigidbody.useGravity = false;
			
			_initialPosition = gameObject.transform.position;
			_initialRotation = gameObject.transform.localRotation;
			
			_catapult.ThrowBall += ThrowBall;
			
			GameInventory ginv = GameObject.Find("GameInventory").GetComponent<GameInventory>();
			
			// The ball takes the material of the ball equipped in PlayerData.
			gameObject.GetComponent<MeshRenderer>().material = ginv.GetBallByID(PlayerData.Instance.EquipedBall).ItemMaterial;
		}
		
		void Update () {
		
			if(!_isInAir ) {
				// While resting, the ball copies the catapult's aim every frame.
				transform.localRotation = _catapult.GetAngleFromInput();
			} else if(_isInAir && !_reset && !_completed) {
				// A ball in the air that hits neither floor nor hoop check is reported complete
				// after 5 seconds anyway, once, and its list is cleared as on the floor.
				if(ResetCounter > 0) {
					ResetCounter -= Time.deltaTime;
				}
				else {
					ResetCounter = 5.0f;
					_reset = true;
					_completed = true;
					NotifyBallCompleted();
					_collisionObjects.Clear();
				}
			}
		}
		
		void ThrowBall() 
		{
			// Ignored while the ball is in the air, so there is one launch per Reposition.
			if(!_isInAir)
			{
				var forceToApply = transform.forward * _catapult.GetForce();
				// The extra lift scales with force: full force adds all of
				// CatapultMaxAdditionalUpForce, half force adds half.
				var factor = (_catapult.GetForce() / GameConfig.CatapultMaxForwardForce) * GameConfig.CatapultMaxAdditionalUpForce;
				// The aim is applied before the impulses, so transform.up and the forward vector
				// computed above follow the ball's rotation.
				transform.localRotation = _catapult.GetAngleFromInput();
				
				gameObject.rigidbody.useGravity = true;
				gameObject.rigidbody.AddForce( (GameConfig.CatapultUpForce + factor)* transform.up, ForceMode.Impulse);
				gameObject.rigidbody.AddForce(forceToApply, ForceMode.Impulse);
				gameObject.rigidbody.AddRelativeTorque(Vector3.left*20, ForceMode.Force);
				_isInAir = true;
				
				_levelManager.OnBallThrown();
				_pathRenderer.OnBallThrown();
				
				// Broadcasts a "tries" game action of 1 through Messenger.
				Messenger<string, int>.Broadcast(GameEvent.GAME_ACTION, "tries", 1);
			}
		}
		
		void OnCollisionEnter(Collision coll) {
			
			// Sounds play on every collision, even after the throw is complete.
			if(SoundManager.Instance.IsSoundActive) {
				if(coll.gameObject.name == "HoopContainer") {
					BounceRimSound.Play ();
				} else if(coll.gameObject.name == "BoardFront") {
					BounceBoardSound.Play();
				} else {
					_bounceFloorSound.Play ();
				}
			}
			
			if(_completed) 
			{ 
				return;
			}
			
			// Only a collider named exactly "PowerUp" is left out; triggers below use a substring
			// match.
			if(coll.gameObject.name != "PowerUp")
			{
				_collisionObjects.Add(coll.gameObject);
			}
			Debug.Log(">>> collision name: " + coll.gameObject.name);
			
			// Touching the floor ends the throw.
			if(coll.gameObject.name == "floor") 
			{ 
				_completed = true;
				NotifyBallCompleted();
				_collisionObjects.Clear();
			}
		}
		
		void OnTriggerEnter(Collider coll) {
			if(_completed) { 
				return;
			}
			// Triggers whose name contains "PowerUp" are not recorded.
			if(coll.gameObject.name.IndexOf("PowerUp") == -1)
			{
				_collisionObjects.Add(coll.gameObject);
			}
			if(coll.gameObject.name=="HoopCheckDown") {
				_completed = true;
				NotifyBallCompleted();
				_collisionObjects.Clear();
			}
		}
		
		public void Reposition() 
		{
			GameObject playerView = GameObject.Find("PlayerView");
			
			// Clears the flight state and moves the ball to PlayerView with motion stopped, ready
			// for the next throw.
			_isInAir = false;
			ResetCounter = 5.0f;
			_reset = false;
			
			gameObject.rigidbody.useGravity = false;
			gameObject.rigidbody.velocity = new Vector3(0,0,0);
			gameObject.rigidbody.angularVelocity = new Vector3(0,0,0);
			gameObject.transform.position = playerView.transform.position;
			gameObject.transform.localRotation = new Quaternion();
			_completed = false;
		}
		
		public void Pause()
		{
			// Saves the motion so Resume can restore it, then stops the body and turns off
			// gravity.
			_currentVelocity = gameObject.rigidbody.velocity;
			_currentAngularVelocity = gameObject.rigidbody.angularVelocity;
			_currentRotation = gameObject.transform.localRotation;
			_currentPosition = gameObject.transform.position;
			
			gameObject.rigidbody.useGravity = false;
			gameObject.rigidbody.velocity = new Vector3(0,0,0);
			gameObject.rigidbody.angularVelocity = new Vector3(0,0,0);
			gameObject.transform.position = _currentPosition;
			gameObject.transform.localRotation = _currentRotation;
		}
		
		public void Resume()
		{
			// A resting ball keeps gravity off, since it has no flight to restore.
			if(_isInAir)
			{
				gameObject.rigidbody.velocity = _currentVelocity;
				gameObject.rigidbody.angularVelocity = _currentAngularVelocity;
				gameObject.transform.localRotation = _currentRotation;
				gameObject.transform.position = _currentPosition;
				gameObject.rigidbody.useGravity = true;
			}
		}
		
		private void NotifyBallCompleted()
		{
			// Listeners are called in this order: level manager, HUD, path renderer.
			_levelManager.OnBallCompleted(_collisionObjects);
			_hud.OnBallCompleted(_collisionObjects);
			_pathRenderer.OnBallCompleted(_collisionObjects);
		}
		
		
	}
}
