// Plain stand-in for the engine's player services: scene loading calls, saved preferences, input that
// the host sets, and the device's calls (store page, activity indicator, Android plugins), each of
// which prints the call it got as one line on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// A load takes effect at the end of the frame.
		public static void LoadLevel(int index)
		{
			Engine.pending = index;
		}

		public static void LoadLevel(string name)
		{
			LoadLevel(Array.IndexOf(Engine.scenes, name));
		}

		public static void LoadLevelAsync(int index)
		{
			LoadLevel(index);
		}

		public static void LoadLevelAsync(string name)
		{
			LoadLevel(name);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Application.OpenURL(" + url + ")");
		}
	}

	// Kept in PlayerPrefs.txt in the working folder, one "key value" a line.
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				return prefs ??= File.Exists(path)
					? File.ReadAllLines(path).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
		}

		public static int GetInt(string key)
		{
			return Prefs.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			if (Prefs.TryGetValue(key, out int old) && old == value)
				return;
			Prefs[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		static void Save()
		{
			File.WriteAllLines(path, Prefs.Select(p => p.Key + " " + p.Value));
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
	}

	// Set by the host; a button's down and up hold for the frame in which they happen.
	public static class Input
	{
		public static bool mouseDown, mouseUp;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static bool GetMouseButtonDown(int button) { return mouseDown; }
		public static bool GetMouseButtonUp(int button) { return mouseUp; }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Handheld
	{
		public static void StartActivityIndicator()
		{
			Console.WriteLine("Handheld.StartActivityIndicator()");
		}
	}

	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
}
