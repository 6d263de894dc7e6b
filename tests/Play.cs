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
		Host.Start (Path.GetTempFileName ());
	}

	protected static void Do (params string[] commands)
	{
		foreach (string c in commands)
			Host.Do (c);
	}

	protected static GameObject Find (string name) => GameObject.Find (name);
}
