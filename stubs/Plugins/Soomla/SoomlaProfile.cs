// Stand-in for the Soomla Profile social plug-in (a sign-in and posting service): Login signs that
// provider in; UploadImage and UpdateStory print the post.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Profile
{
	public enum Provider
	{
		FACEBOOK,
		TWITTER,
		GOOGLE
	}

	public static class SoomlaProfile
	{
		private static readonly HashSet<Provider> _loggedIn = new HashSet<Provider>();

		public static bool IsLoggedIn(Provider provider)
		{
			return _loggedIn.Contains(provider);
		}

		public static void Login(Provider provider, string payload, object reward)
		{
			_loggedIn.Add(provider);
			Debug.Log("[Soomla] logged in to " + provider);
		}

		public static void UploadImage(Provider provider, string message, string fileName, Texture2D tex, string payload, object reward)
		{
			Debug.Log("[Soomla] " + provider + " image " + fileName + " (" + tex.width + "x" + tex.height + "): " + message);
		}

		public static void UpdateStory(Provider provider, string message, string name, string caption, string description, string link, string pictureUrl, string payload, object reward)
		{
			Debug.Log("[Soomla] " + provider + " story: " + message + " " + link);
		}
	}
}
