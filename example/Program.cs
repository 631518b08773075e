// The example host: plays Unity's part for the game. It builds the scenes, starts with MainMenu
// and reads a player's commands, one a line, from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Engine.SceneLoader = Scenes.Build;
		Scenes.Build("MainMenu");
		Engine.Frame();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				Execute(line.Trim());
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
			}
		}
		// The end of the input is the player closing the game: Unity writes PlayerPrefs then.
		PlayerPrefs.Save();
	}

	public static void Execute(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		bool onObject = Array.IndexOf(new[] { "click/2", "press/2", "release/2", "drag/5", "hit/3", "call/3", "show/2" }, w[0] + "/" + w.Length) >= 0;
		GameObject go = onObject ? Resolve(w[1]) : null;
		switch (w[0] + "/" + w.Length)
		{
			case "load/2":
				if (!Scenes.Exists(w[1]))
				{
					Console.WriteLine("no scene " + w[1]);
					return;
				}
				Application.LoadLevel(w[1]);
				Engine.Frame();
				Engine.Frame();
				return;
			case "wait/2":
				Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				return;
			case "key/2":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				return;
			case "click/2":
				if (Touchable(go))
					go.SendMessage("OnClick");
				return;
			case "press/2":
			case "release/2":
				if (Touchable(go))
					go.SendMessage("OnPress", w[0] == "press");
				return;
			case "drag/5":
				if (Touchable(go))
					go.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				return;
			case "hit/3":
				Hit(go, Resolve(w[2]));
				return;
			case "call/3":
				Call(go, w[2]);
				return;
			case "show/2":
				UILabel label = go == null ? null : go.GetComponent<UILabel>() ?? go.GetComponentInChildren<UILabel>();
				if (go != null)
					Console.WriteLine(w[1] + ": " + (label != null ? label.text : "(no label)"));
				return;
		}
		Console.WriteLine("unknown command: " + line);
	}

	/// <summary>A path as GameObject.Find takes it; "PATH#N" is the Nth active object it matches.</summary>
	private static GameObject Resolve(string path)
	{
		int n = 1;
		int hash = path.LastIndexOf('#');
		if (hash > 0)
		{
			n = int.Parse(path.Substring(hash + 1));
			path = path.Substring(0, hash);
		}
		List<GameObject> found = Engine.FindAll(path);
		if (found.Count >= n)
			return found[n - 1];
		Console.WriteLine("no active object " + path + (hash > 0 ? " #" + n : string.Empty));
		return null;
	}

	private static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// A finger reaches an object only while its collider is on, its button is enabled and no
	// UIPanel over it is at alpha 0 (NGUI sends no touch to what such a panel holds).
	private static bool Touchable(GameObject go)
	{
		if (go == null)
			return false;
		Collider collider = go.GetComponent<Collider>();
		UIButton button = go.GetComponent<UIButton>();
		bool ok = (collider == null || collider.enabled) && (button == null || button.isEnabled);
		for (Transform t = go.transform; t != null && ok; t = t.parent)
			ok = t.GetComponent<UIPanel>() == null || t.GetComponent<UIPanel>().alpha > 0f;
		if (!ok)
			Console.WriteLine(go.name + " takes no touch now");
		return ok;
	}

	private static void Hit(GameObject a, GameObject b)
	{
		if (a == null || b == null)
			return;
		Collider ca = a.GetComponent<Collider>();
		Collider cb = b.GetComponent<Collider>();
		if (ca == null || cb == null)
		{
			Console.WriteLine("both objects need a collider");
			return;
		}
		if (ca.isTrigger || cb.isTrigger)
		{
			a.SendMessage("OnTriggerEnter", cb);
			b.SendMessage("OnTriggerEnter", ca);
		}
		else
		{
			a.SendMessage("OnCollisionEnter", new Collision(cb));
			b.SendMessage("OnCollisionEnter", new Collision(ca));
		}
	}

	private static void Call(GameObject go, string method)
	{
		if (go == null)
			return;
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
		{
			if (script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null) != null)
			{
				Engine.Invoke(script, method);
				return;
			}
		}
		Console.WriteLine("no public method " + method + " on " + go.name);
	}
}
