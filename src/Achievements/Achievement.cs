/*
 * Holds an achievement's name, the names of the properties it depends on, and the unlocked and
 * completed flags that Achieve sets during its checks.
 */
using UnityEngine;

namespace Achievements
{
	public class Achievement
	{
		private string mName;
		private string[] mProps;
		private bool mUnlocked;
		private bool mCompleted;
		
		public Achievement(string theId, string[] theRelatedProps)
		{
			mName = theId;
			mProps = theRelatedProps;
			mUnlocked = false;
		}
		
		public string toString()
		{
			return "[Achivement " + mName + "]";
		}
		
		public bool unlocked { get { return mUnlocked; } set { mUnlocked = value; } }
		public bool completed { get { return mCompleted; } set { mCompleted = value; } }
		/// <summary>
		/// Returns the same array the constructor received.
		/// </summary>
		public string[] props { get { return mProps; } }
		public string name { get { return mName; } }
	}
}
