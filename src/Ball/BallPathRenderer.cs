/*
 * Shows the ball's predicted flight as a row of PathPoint objects while the ball rests. Each frame
 * before a throw, it reads force and angle from the catapult and builds the same launch velocity
 * BallController uses. It then places point i at the position predicted i*7 physics steps ahead.
 * OnBallThrown stops the updates and BallRepositioned resumes them. The number of points placed is
 * the smaller of the visible count and the current count; DecreasePointsBy lowers the current
 * count and ResetPoints restores it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Ball
{
	public class BallPathRenderer : MonoBehaviour {
		
		public PathPoint[] PathBalls;
		
		private BallCatapultController _catapult;
		
		private Transform _spawnTarget;
		private Vector3 _startingVelocity;
		private int _defaultNumberOfPoints = 16;
		private int _numberOfPoints = 1;
		private int _numberOfVisiblePoints = 16;
		private bool _isBallInAir;
		
		private bool _powerUpActive;
		
		private Vector3 _startPos;
		private Vector3 _gravity;
		private float tmpAngle;
		
		void Start () {
			_catapult = GameObject.Find("ButtonBallCatapult").GetComponent<BallCatapultController>();
			_startingVelocity = new Vector3(0.0f, 10.0f, 10.0f);
			_startPos = new Vector3(0, 0, 0);
			_gravity  = Physics.gravity;
			
			// Both counts come from the array length, replacing the field defaults.
			_numberOfPoints = PathBalls.Length;
			_defaultNumberOfPoints = PathBalls.Length;
			
			GameInventory ginv = GameObject.Find("GameInventory").GetComponent<GameInventory>();
			Material m = ginv.GetBallByID(PlayerData.Instance.EquipedBall).ItemMaterial;
			
			// Every point takes the material of the ball equipped in PlayerData.
			for(int i=0; i < _numberOfPoints; i++) {
				PathBalls[i].gameObject.GetComponent<MeshRenderer>().material = m;
				// The points' rotations are spread evenly around the full turn.
				PathBalls[i].gameObject.transform.localRotation = Quaternion.AngleAxis((i*360f/_numberOfPoints), Vector3.up);
			}
		}
		
		public void BallRepositioned()
		{
			_isBallInAir = false;
		}
		
		void Update () {
			
			if(!_isBallInAir) {
				UpdatePredictionLine();
			}
		}

		/*
			Event handling
		 */
		
		public void ActivatePowerUp()
		{
		}
		
		public void DeActivatePowerUp()
		{
		}
		
		public void DecreasePointsBy(int points)
		{
			// The count is lowered only while it is above half the array, so one call can still go
			// below half: 16 points, count 9, minus 4 gives 5.
			if(_numberOfPoints > PathBalls.Length/2)
			{
				_numberOfPoints -= points;
			}
		}
		
		public void ResetPoints()
		{
			_numberOfPoints = _defaultNumberOfPoints;
		}
		
		public void SetNumVisiblePoints(int val)
		{
			_numberOfVisiblePoints = val;
		}
		
		private void UpdatePredictionLine() {
			// The renderer takes the catapult's yaw, so the points' local positions turn with the
			// aim.
			transform.localRotation = _catapult.GetAngleFromInput();
			
			var factor = (_catapult.GetForce() / GameConfig.CatapultMaxForwardForce) * GameConfig.CatapultMaxAdditionalUpForce;
			// Matches the impulses in BallController.ThrowBall: y is the up force plus the scaled
			// extra lift, and z is the forward force.
			_startingVelocity = new Vector3(0, GameConfig.CatapultUpForce + factor , _catapult.GetForce());
			
			for(int i=0; i < Mathf.Min(_numberOfVisiblePoints, _numberOfPoints); i++) {
				Vector3 curPoint = GetTrajectoryPoint(_startPos, _startingVelocity, i*7);
				// At zero force, every point collapses to the origin.
				if(_catapult.GetForce() > 0)
				{
					PathBalls[i].gameObject.transform.localPosition = curPoint;
				} else {
					PathBalls[i].gameObject.transform.localPosition = new Vector3();	
				}
			}
			// Points past the visible count, or past a decreased count, are moved to the origin
			// instead of being drawn.
			for(int i=Mathf.Min(_numberOfVisiblePoints, _numberOfPoints); i < PathBalls.Length; i++) {
				PathBalls[i].gameObject.transform.localPosition = new Vector3();
			}
		}
		
		/// <summary>
		/// Steps the flight in fixed physics steps. Velocity is scaled by dt and gravity by dt²,
		/// and the position after n steps is start + n·v·dt + (n² + n)/2·g·dt². For example, n = 7
		/// gives start + 7·v·dt + 28·g·dt².
		/// </summary>
		private Vector3 GetTrajectoryPoint(Vector3 startingPosition, Vector3 initialVelocity, float timestep) {
			
			float physicsFudge = Time.fixedDeltaTime;
			Vector3 velocity = physicsFudge * initialVelocity;
			Vector3 fudged_gravity = physicsFudge * physicsFudge * _gravity;
			return startingPosition + timestep * velocity + (timestep * timestep + timestep) * fudged_gravity / 2;
		}
		
		public void OnBallThrown()
		{
			_isBallInAir = true;
		}
		
		public void OnBallCompleted(List<GameObject> objects)
		{
		}
	}
}
