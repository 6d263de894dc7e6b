using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, with fresh statics and its own PlayerPrefs file, and plays typed commands.</summary>
public abstract class Play
{
	/// <summary>The game's statics as they stand before any scene has run.</summary>
	static readonly (FieldInfo, object)[] statics = typeof (GameManager).Assembly.GetTypes ()
		.Where (t => !t.IsGenericTypeDefinition)
		.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where (f => !f.IsLiteral && !f.IsInitOnly)
		.Select (f => (f, f.GetValue (null))).ToArray ();

	protected Play ()
	{
		foreach (var (field, value) in statics)
			field.SetValue (null, value);
		Console.SetOut (output);
		Host.Start (Path.GetTempFileName ());
	}

	readonly StringWriter output = new StringWriter ();

	/// <summary>What the game has printed since the last call.</summary>
	protected string Printed ()
	{
		string s = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return s;
	}

	protected static bool Shown (string name) => Find (name) != null;

	protected static T Get<T> (string name) => Find (name).GetComponent<T> ();

	/// <summary>Unlocks mission m, chooses it on the menu's level panel and waits out the intro.</summary>
	protected static void Mission (int m)
	{
		for (int i = 1; i < m; i++)
			PlayerPrefs.SetString ("Level" + i + "Clear", "true");
		Do ("click levels", "click level" + m, "click start", "wait 8.5");
	}

	protected static void Do (params string[] commands)
	{
		foreach (string c in commands)
			Host.Do (c);
	}

	protected static GameObject Find (string name) => GameObject.Find (name);
}
