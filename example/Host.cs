using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The engine's part: loads Menu, then turns each typed command into input and frames.</summary>
public static class Host
{
	public static void Start (string prefsPath)
	{
		Engine.Reset (prefsPath);
		Scenes.Register ();
		SceneManager.LoadScene ("Menu");
		Engine.Frame ();
	}

	/// <summary>click NAME, slider NAME VALUE, key NAME, touch X Y [SECONDS], drag DX DY, wait SECONDS, show, prefs.</summary>
	public static void Do (string line)
	{
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w.FirstOrDefault ())
			{
				case null:
					break;
				case "click":
					Button button = Active<Button> (w[1]);
					Frame (() =>
					{
						EventSystem.current.currentSelectedGameObject = button.gameObject;
						button.onClick?.Invoke ();
					});
					break;
				case "slider":
					Slider slider = Active<Slider> (w[1]);
					float value = Number (w[2]);
					Frame (() => slider.value = value);
					break;
				case "key":
					Input.keysDown.Add (w[1]);
					Frame ();
					Input.keysUp.Add (w[1]);
					Frame ();
					break;
				case "touch":
					Vector2 at = new Vector2 (Number (w[1]), Number (w[2]));
					Finger (at, TouchPhase.Began, default);
					for (int i = (int)(w.Length > 3 ? Number (w[3]) * 30 : 0); i > 0 && !Engine.quit; i--)
						Finger (at, TouchPhase.Stationary, default);
					Finger (at, TouchPhase.Ended, default);
					break;
				case "drag":
					Vector2 centre = new Vector2 (Screen.width / 2, Screen.height / 2), by = new Vector2 (Number (w[1]), Number (w[2]));
					Finger (centre, TouchPhase.Began, default);
					Finger (centre + by, TouchPhase.Moved, by);
					Finger (centre + by, TouchPhase.Ended, default);
					break;
				case "wait":
					for (int i = (int)(Number (w[1]) * 30); i > 0 && !Engine.quit; i--)
						Frame ();
					break;
				case "show":
					Show ();
					break;
				case "prefs":
					foreach (string p in PlayerPrefs.Lines)
						Console.WriteLine (p);
					break;
				default:
					Console.WriteLine ("unknown command: " + w[0] + " (click, slider, key, touch, drag, wait, show, prefs)");
					break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine ("cannot do: " + line + " (" + e.Message + ")");
		}
	}

	static float Number (string s) => float.Parse (s, CultureInfo.InvariantCulture);

	static T Active<T> (string name) where T : Component =>
		Engine.Live ().Where (g => g.name == name).Select (g => g.GetComponent<T> ()).FirstOrDefault (c => c != null)
		?? throw new ArgumentException ("no active " + typeof (T).Name.ToLower () + " named " + name);

	static void Finger (Vector2 position, TouchPhase phase, Vector2 delta)
	{
		Input.touches.Add (new Touch { position = position, phase = phase, deltaPosition = delta });
		Frame ();
	}

	static void Frame (Action input = null)
	{
		Engine.Frame (input);
		Input.Clear ();
	}

	/// <summary>The scene's name, its active UI and the GUI labels of the last frame.</summary>
	static void Show ()
	{
		Console.WriteLine ("scene " + Application.loadedLevelName);
		foreach (GameObject g in Engine.Live ().Where (g => g.transform is RectTransform && g.transform.parent == null))
			Show (g, "  ");
		foreach (string label in GUI.labels)
			Console.WriteLine ("  label " + label);
	}

	static void Show (GameObject g, string indent)
	{
		string line = indent + g.name;
		if (g.GetComponent<Text> () is Text t)
			line += " \"" + t.text + "\"";
		if (g.GetComponent<Image> () is Image i)
			line += (i.sprite != null ? " sprite " + i.sprite.name : "") + (i.fillAmount < 1 ? " fill " + i.fillAmount.ToString ("0.##") : "") + (i.enabled ? "" : " (off)");
		if (g.GetComponent<Slider> () is Slider s)
			line += " value " + s.value.ToString ("0.###");
		if (g.transform.localScale.x != 1)
			line += " scale " + g.transform.localScale.x.ToString ("0.###");
		if (g.GetComponent<Button> () != null)
			line += " [button]";
		Console.WriteLine (line);
		for (int c = 0; c < g.transform.childCount; c++)
			if (g.transform.GetChild (c).gameObject.activeSelf)
				Show (g.transform.GetChild (c).gameObject, indent + "  ");
	}
}
