/*
 * Holds one tracked integer with its starting value, a '>' or '<' mode, a threshold and optional
 * tags. isActive compares strictly and isCompleted inclusively, so with '>' and threshold 10, a
 * value of 10 is completed but not active. With any other mode string, both tests return false.
 */
using UnityEngine;

namespace Achievements
{
	public class Property
	{
		private string mName;
		private int mValue;
		private string mActivation;
		private string mId=null;
		private int mActivationValue;
		public bool notified;
		private int mInitialValue;
		private string[] mTags;

		public Property(string theName, int theInitialValue, string theActivation, int theActivationValue, string theId = null, string[] theTags = null)
		{
			mName=theName;
			mActivation = theActivation;
			mActivationValue = theActivationValue;
			mInitialValue = theInitialValue;
			mId = theId;
			mTags = theTags;
			// The constructor ends with reset, so the current value starts equal to the initial
			// value.
			reset();
		}
		
		public bool isActive()
		{
			bool rep = false;
			if (mActivation == Achieve.ACTIVE_IF_GREATER_THAN) {
				rep = (mValue > mActivationValue);
			} else if (mActivation == Achieve.ACTIVE_IF_LESS_THAN) {
				rep = (mValue < mActivationValue);
			}
			
			return rep;
		}

		public bool isCompleted()
		{
			bool rep = false;
			if (mActivation == Achieve.ACTIVE_IF_GREATER_THAN) {
				rep = (mValue >= mActivationValue);
			} else if (mActivation == Achieve.ACTIVE_IF_LESS_THAN) {
				rep = (mValue <= mActivationValue);
			}
			
			return rep;
		}

		public void reset()
		{
			mValue = mInitialValue;
		}

		public int Value
		{
			get
			{
				return mValue;
			}
			set
			{
				// The setter stores without checks; Achieve.doSetValue applies the activation
				// constraint before calling it.
				mValue = value;
			}
		}

		public string Id
		{
			get
			{
				return mId;
			}
			set
			{
				mId= value;
			}
		}

		public string activation { get { return mActivation; } }
		public string[] tags { get { return mTags; } }
		public string name { get { return mName; } }
	}
}
