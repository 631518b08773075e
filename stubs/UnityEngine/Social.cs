// Stand-in for the Unity engine's social API: Social reaches whichever platform is active; the
// engine's own local platform has a user who is not signed in and cannot sign in.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get { return false; } }

		public string id { get { return string.Empty; } }

		public void Authenticate(Action<bool> callback)
		{
			// Unity's own Local platform signs in a placeholder user and answers true, but this
			// stub's user always answers false and stays signed out.
			callback(false);
		}
	}

	public class Local : ISocialPlatform
	{
		private readonly LocalUser _user = new LocalUser();

		public ILocalUser localUser { get { return _user; } }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			callback(false);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			callback(false);
		}
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		public static ISocialPlatform Active = new UnityEngine.SocialPlatforms.Impl.Local();

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}
	}
}
