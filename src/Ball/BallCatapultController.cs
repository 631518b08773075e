/*
 * Drives the drag-to-throw control. How far this object is dragged from its starting point sets
 * the throw force, and the drag direction sets a yaw angle. Releasing the press invokes ThrowBall,
 * which BallController subscribes to. ResetPosition moves the control back to its origin and fires
 * Repositioned.
 */
using UnityEngine;
using System;

namespace Ball
{	
	public class BallCatapultController : MonoBehaviour {
		
		public Action ThrowBall;
		public Action Repositioned;
		
		private Vector3 _origin;
		private GameObject _playerView;
		
		private bool isDragging;
		private Vector2 newPosition;
		private float screenWidth;
		private float screenHeight;
		// Use this for initialization
		void Start () {
			// The origin is captured with z set to 0, and GetForce measures the distance from it.
			_origin = gameObject.transform.position;
			_origin.z = 0;
			newPosition = new Vector2(0, 0);
			screenWidth = Screen.width*2;
			screenHeight = Screen.width*2;
			
			_playerView = GameObject.Find("PlayerView");
		}
		
		
		/// <summary>
		/// A call with false (release) ends the drag and fires ThrowBall; a call with true marks a
		/// drag.
		/// </summary>
		void OnPress(bool isDown)
		{
			if(!isDown)
			{
				isDragging = false;
				ThrowBall();
			} else {
				isDragging = true;
			}
		}
		
		public float GetForce()
		{	
			float distance = Vector3.Distance(_origin, gameObject.transform.position);
			
			// Force grows linearly with drag distance and is zero at the origin.
			return (GameConfig.CatapultMaxForwardForce * distance);
		}
		
		public Quaternion GetAngleFromInput()
		{

			var vectorTo = (_origin - gameObject.transform.position);
			// Force divided by max force equals the distance, so shorter drags turn less: an angle
			// of 40 at distance 0.5 becomes 20. The result is clamped to 0–60 degrees and negated
			// when the control is right of x = 0.
			var angle =  Vector3.Angle(vectorTo, Vector3.up) * (GetForce()/GameConfig.CatapultMaxForwardForce);
			
			if(gameObject.transform.position.x > 0) 
			{
				angle = -Mathf.Clamp(angle, 0, 60);	
			}else {
				angle = Mathf.Clamp(angle, 0, 60);
			}
			
			return Quaternion.AngleAxis( angle, Vector3.up );
		}
		
		public void ResetPosition()
		{
			gameObject.GetComponent<BoxCollider>().enabled = true;
			
			// An origin at x = 0, y = 0 is treated as not yet captured and is taken from the
			// current position.
			if(_origin.y == 0 && _origin.x == 0)
			{
				_origin = gameObject.transform.position;
				_origin.z = 0;
			}
			
			gameObject.transform.position = _origin;
			
			if(Repositioned != null)
			{
				Repositioned();	
			}
		}
		
	}
}
