// Test helpers: a fresh scene built by the example, with its own prefs file and no outside network.
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the example's scene afresh and drives it.</summary>
public static class TestGame
{
	/// <summary>A fresh scene at the menu; prefs in a new temp file unless one is given.</summary>
	public static void New(string prefs = null, bool release = true)
	{
		Host.PrefsPath = prefs ?? Path.GetTempFileName();
		typeof(SaveData).GetField("_systemSaveData", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Property.release = release;
		Property.ApiUrl = "http://127.0.0.1:9/";
		Native.InstalledPackages.Clear();
		Native.NetworkConnected = true;
		Native.GooglePlusConnected = false;
		Native.GooglePlusSignInSucceeds = true;
		UnityEngine.Random.seed = 7;
		Scene.Build();
		Host.Step();
	}

	/// <summary>Clicks the start button and runs until the start fade has ended.</summary>
	public static void StartRun()
	{
		Click("Panel Menu/Button Start");
		Host.Run(1.1f);
	}

	/// <summary>Clicks the shown object at that path and runs one frame.</summary>
	public static void Click(string path)
	{
		GameObject go = Scene.Find(path);
		Assert.True(go != null, "not shown: " + path);
		Host.Click(go);
		Host.Step();
	}

	/// <summary>The first active object of that type.</summary>
	public static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }

	/// <summary>The game controller.</summary>
	public static GameController Controller { get { return Find<GameController>(); } }

	/// <summary>Whether an active object stands at that path.</summary>
	public static bool Shown(string path) { return Scene.Find(path) != null; }

	/// <summary>The text of the label at that path.</summary>
	public static string Label(string path) { return Scene.Find(path).GetComponent<UILabel>().text; }
}
