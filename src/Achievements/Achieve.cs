/*
 * Tracks named integer counters (Property objects) and named groups of them (Achievement objects),
 * and reports which groups have all their counters past a threshold. Callers define properties
 * first, then achievements that name them, then change values through setValue or addValue. Every
 * write goes through doSetValue, which lets a '>' or '<' property move only in that direction
 * unless the caller asks to ignore the constraint. checkAchievements uses the strict
 * Property.isActive test and reports each achievement once, by setting its unlocked flag.
 * checkCompletedAchievements uses the inclusive isCompleted test and reports on every call. The
 * static constructor builds one shared instance, which is read through Instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Achievements
{
	public class Achieve
	{
		/// <summary>
		/// The activation modes are compared as strings in doSetValue and in Property.isActive and
		/// isCompleted.
		/// </summary>
		public const string ACTIVE_IF_GREATER_THAN = ">";
		public const string ACTIVE_IF_LESS_THAN = "<";
		public bool Initialized;
		/// <summary>
		/// Properties keyed by name; defineProperty keeps only the first definition given for a
		/// name.
		/// </summary>
		private Dictionary<string, Property> mProps;
		/// <summary>
		/// Achievements keyed by name; defining an achievement again under the same name replaces
		/// the earlier one.
		/// </summary>
		private Dictionary<string, Achievement> mAchievements;
		private static Achieve _instance;
		
		// =======================================
		// Contructor
		// =======================================
		public Achieve()
		{
			mProps = new Dictionary<string, Property>();
			mAchievements = new Dictionary<string, Achievement>();
			InitListeners();
		}

		/// <summary>
		/// The static constructor runs once before the type is first used, so Instance returns the
		/// same object everywhere.
		/// </summary>
		static Achieve()
		{
			_instance = new Achieve();
		}

		// ======================================
		// Singleton
		// ======================================
		public static Achieve Instance
		{
			get
			{
				return _instance;
			}
		}
		
		
		/**
		 * 
		 *  get Achievement object from its name
		 * 
		 */		
		public Achievement getAchievement(string theName)
		{
			// An unknown name returns null here, while getValue and getProperty index the
			// dictionary directly and throw KeyNotFoundException.
			if(mAchievements.ContainsKey(theName)){
				return mAchievements[theName];
			}
			return null;
		}
		
		// ================================
		// Public methods
		// ================================

		private void InitListeners()
		{
		}
		
		private void OnGameAction(string key, int val)
		{
			addValue(key, val);
		}

		/**
		 * 
		 * define a property to be tracked.
		 * 
		 */
		public void defineProperty(string theName, 
		                           int theInitialValue,
		                           string theaActivationMode,
		                           int theValue, string theId = null, 
		                           string[] theTags = null)
		{
			// A repeated definition is ignored, so the first call's initial value, threshold and
			// tags stay in force.
			if(! mProps.ContainsKey(theName)){
				mProps[theName] = new Property(theName,
				                               theInitialValue,
				                               theaActivationMode,
				                               theValue, theId,
				                               theTags);
			}
		}
		
		/**
		 * 
		 * define an achievement object
		 * 
		 */
		public void defineAchievement(string theName, 
		                              string[] theRelatedProps)
		{
			checkPropertyExists(theRelatedProps);
			// The related names are stored as given; the checks below index mProps with each one,
			// so a name that was never defined throws KeyNotFoundException there.
			mAchievements[theName] = new Achievement(theName, theRelatedProps);
		}
		
		/**
		 * 
		 * get the value of the propertie 
		 * 
		 */
		public int getValue(string theProp)
		{
			checkPropertyExists(theProp);
			return mProps[theProp].Value;
		}
		
		/**
		 * 
		 * get the object of the propertie 
		 * 
		 */
		public Property getProperty(string theProp)
		{
			checkPropertyExists(theProp);
			return mProps[theProp];
		}
		
		/**
		 * 
		 * add value to propertie 
		 * 
		 */
		public void addValue(string theProp, int theValue)
		{
			// The sum goes through setValue, so the activation constraint applies: a '>' property
			// at 5 given -2 computes 3, and 3 > 5 is false, so it stays 5.
			setValue(theProp, getValue(theProp) + theValue);
		}

		/**
		 * 
		 * add value to propertie (to several propertie at once,) 
		 * 
		 */
		public void addValue(string[] theProp, int theValue)
		{
			// Each name is updated on its own; if a later name throws, the earlier ones keep their
			// new values.
			for (int i = 0;i < theProp.Length; i++){
				setValue(theProp[i], getValue(theProp[i]) + theValue);
			}
		}
		
		/**
		 *
		 * set value to propertie 
		 *
		 */
		public void setValue(string theProp, int theValue, bool theIgnoreActivationContraint = false)
		{
			doSetValue(theProp, theValue, theIgnoreActivationContraint);
		}

		/**
		 * 
		 * set value to several propertie at once 
		 * 
		 */
		public void setValue(string[] theProp, 
		                     int theValue, 
		                     bool theIgnoreActivationContraint = false)
		{
			for (int i = 0;i < theProp.Length; i++){
				doSetValue(theProp[i], theValue, theIgnoreActivationContraint);
			}
		}
		
		/**
		 * 
		 * set the value of a propertie
		 * 
		 */
		private void doSetValue(string theProp,
		                        int theValue, 
		                        bool theIgnoreActivationContraint = false)
		{
			checkPropertyExists(theProp);
			if (!theIgnoreActivationContraint){
				// Any activation string other than '>' or '<' matches no case, and the requested
				// value is stored unchanged.
				switch (mProps[theProp].activation)
				{
					case Achieve.ACTIVE_IF_GREATER_THAN :
					// '>' keeps the larger value: current 10 with request 7 stays 10, and request
					// 12 stores 12.
					theValue = (theValue > mProps[theProp].Value) ? theValue : mProps[theProp].Value;
					break;
					case Achieve.ACTIVE_IF_LESS_THAN :
					// '<' keeps the smaller value: current 3 with request 8 stays 3.
					theValue = (theValue < mProps[theProp].Value) ? theValue : mProps[theProp].Value;
					break;
				}
			}
			if(mProps.ContainsKey(theProp))
				mProps[theProp].Value = theValue;
		}
		
		/**
		 * 
		 * reset propertie
		 * 
		 */
		public void resetProperties(string[] theTags = null)
		{
			foreach (KeyValuePair<string, Property> key in mProps)
			{
				// A null tag list resets every property. Otherwise only properties sharing at
				// least one tag are reset. reset() returns a property to the initial value given
				// to defineProperty.
				if(theTags == null || hasTag(key.Value , theTags)){
					key.Value.reset();
				}
			}
		}
		
		/**
		 * 
		 * check if prop has theTag in array
		 * 
		 */
		private bool hasTag(Property theProp, string[] theTags)
		{
			// True when any of the property's tags equals any requested tag; a property with null
			// tags, or an empty request array, gives false.
			bool rep = false;
			
			for (int i = 0;i < theTags.Length; i++)
			{
				if (theProp.tags != null) {
					for(int j=0; j < theProp.tags.Length; j++) {
						if (theProp.tags[j] == theTags[i]) {
							rep = true;
							break;
						}
					}
				}
				if (rep) {
					break;
				}
			}
			return rep;
		}

		/**
		 * 
		 * look up whether the propertie is not defined
		 * 
		 */
		private void checkPropertyExists(string theProp)
		{
			string notFound = ((!mProps.ContainsKey(theProp)) ? theProp : "");
		}
		
		/**
		 * 
		 * look up a propertie that is not defined
		 * 
		 */
		private void checkPropertyExists(string[] theProp)
		{
			string notFound = "";
			for(int i = 0; i < theProp.Length; i++){
				if(!mProps.ContainsKey(theProp[i])){
					notFound = theProp[i];
				}
			}
		}
		
		
		// =======================================================
		// check for achievements unlocked
		// =======================================================
		public List<Achievement> checkAchievements(string[] theTags = null)
		{
			// Stays null when nothing new unlocks, so callers get null rather than an empty list.
			List<Achievement> achievements = null;
			foreach (KeyValuePair<string, Achievement> key in mAchievements)
			{
				Achievement anAchievement = key.Value;
				// Unlocked achievements are skipped, so each one appears in the result at most
				// once over the program's life.
				if (!anAchievement.unlocked) {
					int checkedCount = 0;
					for (int i = 0;i < anAchievement.props.Length; i++){
						Property aProp = mProps[anAchievement.props[i]];
						// A property filtered out by tags is not counted. For example, an
						// achievement with two properties, only one tagged "a", checked with ["a"]
						// counts at most 1 of 2 and stays locked.
						if (theTags == null || hasTag(aProp , theTags)) {
							if(aProp.isActive()){
								checkedCount++;
							}
						}
					}
					// An achievement with no properties has 0 == 0 and unlocks on the first check.
					if (checkedCount == anAchievement.props.Length) {
						anAchievement.unlocked = true;
						achievements = (achievements != null) ? achievements : new List<Achievement>();
						achievements.Add(anAchievement);
					}
				}
			}
			return achievements;
		}
		
		/**
		 * 
		 * check for completed achievements
		 * 
		 */
		public List<Achievement> checkCompletedAchievements(string[] theTags = null)
		{
			
			// Like checkAchievements, a property filtered out by tags is not counted. Unlike it,
			// this reports every completed achievement again on each call; returns null when none.
			List<Achievement> achievements = null;
			foreach (KeyValuePair<string, Achievement> key in mAchievements)
			{
				Achievement anAchievement = key.Value;
				int checkedCount = 0;
				for (int i = 0;i < anAchievement.props.Length; i++){
					Property aProp = mProps[anAchievement.props[i]];
					if((theTags == null || hasTag(aProp , theTags)) && aProp.isCompleted()){
						checkedCount++;
					}
				}
				if (checkedCount == anAchievement.props.Length) {
					// The completed flag is only ever set to true here.
					anAchievement.completed = true;
					achievements = (achievements != null) ? achievements : new List<Achievement>();
					achievements.Add(anAchievement);
				}
			}
			return achievements;
		}
		
		/**
		 * 
		 * debug
		 * 
		 */
		public string dumpProperties()
		{
			string rep = "";
			foreach (KeyValuePair<string, Property> key in mProps)
			{
				rep += key.Key + "=" + mProps[key.Key].Value + ", ";
			}
			// Drops the trailing ", ", giving "a=1, b=2"; an empty dictionary returns "".
			return rep.Length >= 2 ? rep.Substring(0, rep.Length - 2) : rep;
		}
	}
}
