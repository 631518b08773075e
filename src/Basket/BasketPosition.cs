/*
 * Marks a spot for the basket and reports its difficulty from four inspector flags, checked in the
 * order Easy, Medium, Hard, Impossible, with the first true flag winning. The difficulty is set in
 * Start, or on first read if it is still null or empty. With no flag set it stays null, and every
 * read tries again.
 */
using UnityEngine;

namespace Basket
{
	public class BasketPosition : MonoBehaviour {

		public bool Easy;
		public bool Medium;
		public bool Hard;
		public bool Impossible;
		
		private string _difficulty;
		
		public string difficulty 
		{
			get {
				if(_difficulty == null || _difficulty.Length == 0)
				{
					updateDifficulty();	
				}	
				return _difficulty;
			}
		}

		// Use this for initialization
		void Start () {
			updateDifficulty();
		}
		
		private void updateDifficulty()
		{
			if(Easy)
			{
				_difficulty = LevelRound.DIFFICULTY_EASY;
			} else if(Medium)
			{
				_difficulty = LevelRound.DIFFICULTY_MEDIUM;
			} else if(Hard)
			{
				_difficulty = LevelRound.DIFFICULTY_HARD;
			} else if(Impossible)
			{
				_difficulty = "impossible";
			}
		}
	}
}
