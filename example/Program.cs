// The start: builds the scene, then runs frames on commands read from standard input, one a line:
//   tap | wait SECONDS | click NAME-OR-PATH | type TEXT      (end of input quits)
// Settings: --api URL (ad server, default http://127.0.0.1:8000/), --prefs FILE (saved prefs),
// --debug (Property.release off), --line (LINE installed), --offline, --gplus (signed in to Google+).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	static Dictionary<string, string> s_Labels = new Dictionary<string, string>();
	static HashSet<GameObject> s_Shown = new HashSet<GameObject>();
	static string s_Drawn = "";

	static void Main(string[] args)
	{
		string api = "http://127.0.0.1:8000/", prefs = "playerprefs.txt";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--api") api = args[++i];
			else if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--debug") Property.release = false;
			else if (args[i] == "--line") Native.InstalledPackages.Add("jp.naver.line.android");
			else if (args[i] == "--offline") Native.NetworkConnected = false;
			else if (args[i] == "--gplus") Native.GooglePlusConnected = true;
		}
		Property.ApiUrl = api;
		Host.PrefsPath = prefs;
		Host.Output = Console.WriteLine;
		Scene.Build();
		Show();
		Host.Step();
		Show();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Run(line);
			Show();
		}
		PlayerPrefs.Save();
	}

	/// <summary>Runs one command.</summary>
	static void Run(string line)
	{
		int space = line.IndexOf(' ');
		string verb = space < 0 ? line : line.Substring(0, space), arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		if (verb == "tap") { Host.Tap(); Host.Step(); }
		else if (verb == "wait") Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
		else if (verb == "click")
		{
			GameObject go = Scene.Find(arg);
			if (go != null) Host.Click(go);
			else if (Host.Drawn.Contains(arg)) Host.ClickGui(arg);
			else { Console.WriteLine("no shown object or button " + arg); return; }
			Host.Step();
		}
		else if (verb == "type")
		{
			UIInput input = (UIInput)UnityEngine.Object.FindObjectOfType(typeof(UIInput));
			if (input == null) Console.WriteLine("no input shown");
			else { input.label.text = arg; Host.Step(); }
		}
		else Console.WriteLine("commands: tap | wait SECONDS | click NAME-OR-PATH | type TEXT");
	}

	/// <summary>Prints the labels that changed, the UI objects shown or hidden, and the GUI drawn.</summary>
	static void Show()
	{
		HashSet<GameObject> shown = new HashSet<GameObject>(Host.Objects.Where(g => g.activeInHierarchy && g.GetComponent<MonoBehaviour>() is MonoBehaviour b && b.GetType().Name.StartsWith("UI")));
		Changed("shown ", shown.Except(s_Shown).ToList());
		Changed("hidden ", s_Shown.Except(shown).ToList());
		s_Shown = shown;
		foreach (Component label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Concat(UnityEngine.Object.FindObjectsOfType(typeof(TextMesh))))
		{
			string path = Scene.Path(label.gameObject), text = label is UILabel ? ((UILabel)label).text : ((TextMesh)label).text, old;
			if (!s_Labels.TryGetValue(path, out old) || old != text) Console.WriteLine("label " + path + " = " + text);
			s_Labels[path] = text;
		}
		string drawn = string.Join(" | ", Host.Drawn);
		if (drawn != s_Drawn) Console.WriteLine("gui " + drawn);
		s_Drawn = drawn;
	}

	// Prints each changed object whose parents did not change with it.
	static void Changed(string what, List<GameObject> changed)
	{
		foreach (GameObject go in changed)
		{
			Transform p = go.transform.parent;
			while ((object)p != null && !changed.Contains(p.gameObject)) p = p.parent;
			if ((object)p == null) Console.WriteLine(what + Scene.Path(go));
		}
	}
}
