using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each case as a new run of the game would: no scene, no saved data, fresh singletons.</summary>
public abstract class Play : IDisposable
{
	protected readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected Play()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsPath);
		Environment.SetEnvironmentVariable("PLAY_GAMES_USER", null);
		Restart();
	}

	/// <summary>A new run of the program over the same saved data.</summary>
	protected static void Restart()
	{
		UnityEngine.Engine.Reset();
		UnityEngine.Engine.SceneLoader = Scenes.Build;
		UnityEngine.Random.seed = 3;
		SetStatic(typeof(PlayerData), "_instance", null);
		SetStatic(typeof(Game), "_instance", null);
		SetStatic(typeof(SoundManager), "_instance", null);
		SetStatic(typeof(Achievements.Achieve), "_instance", new Achievements.Achieve());
		SetStatic(typeof(GooglePlayGames.PlayGamesPlatform), "_instance", null);
		((IDictionary)GetStatic(typeof(Messenger), "eventTable")).Clear();
		object loggedIn = GetStatic(typeof(Soomla.Profile.SoomlaProfile), "_loggedIn");
		loggedIn.GetType().GetMethod("Clear").Invoke(loggedIn, null);
		Localization.language = "English";
	}

	public void Dispose()
	{
		UnityEngine.Engine.Reset();
		File.Delete(PrefsPath);
	}

	private static object GetStatic(Type t, string field)
	{
		return t.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
	}

	private static void SetStatic(Type t, string field, object value)
	{
		t.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
	}

	/// <summary>The text the host shows for the label on or under the object.</summary>
	protected static string Show(string path)
	{
		return Host("show " + path).Trim().Substring(path.Length + 2);
	}

	/// <summary>Runs host commands and gives what they printed.</summary>
	protected static string Host(params string[] commands)
	{
		return Capture(() =>
		{
			foreach (string command in commands)
				Program.Execute(command);
		});
	}

	/// <summary>What the action printed.</summary>
	protected static string Capture(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
