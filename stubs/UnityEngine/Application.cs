// Stands in for Unity's player services: Application, Screen, Debug, Input, PlayerPrefs, Resources, Profiler, Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum KeyCode { A = 97, D = 100, E = 101, F = 102, G = 103, Q = 113, R = 114, S = 115, T = 116, W = 119 }

	public static class Application
	{
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }
		/// <summary>
		/// Always Android in this stub, whatever the host; Unity reports the platform the player
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;

		public static void LoadLevel(string name) { EngineLoop.s_PendingLevel = name; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void ExternalCall(string functionName, params object[] args) { }
		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		/// <summary>
		/// A fixed 960 by 640 here, where Unity gives the current screen or window size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
		public static void Break() { }
	}

	public static class Input
	{
		/// <summary>
		/// No device input is read in this stub: the pointer stays at the origin and every button
		/// and key query answers false, unlike Unity.
		/// </summary>
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetButton(string buttonName) { return false; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}

	// Kept as "key<TAB>i|s<TAB>value" lines in PlayerPrefs.txt under Application.persistentDataPath.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;
		static string s_Path;

		static Dictionary<string, object> Values
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (s_Values != null && s_Path == path) return s_Values;
				s_Path = path;
				s_Values = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
						s_Values[Unescape(p[0])] = p[1] == "i" ? int.Parse(p[2]) : (object)Unescape(p[2]);
				return s_Values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return System.Text.RegularExpressions.Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		/// <summary>
		/// Each set writes the whole file at once here, while Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void Save()
		{
			Dictionary<string, object> values = Values;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(s_Path, values.Select(p => Escape(p.Key) + "\t" + (p.Value is int ? "i" : "s") + "\t" + Escape(p.Value.ToString())));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; set; } = "";
	}

	// Reads the game's Resources folder beside the assembly; a missing asset of a given type is a blank one.
	public static class Resources
	{
		// the prefabs the player (the scene stand-in) put in the Resources folder, by path
		public static readonly Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (Prefabs.TryGetValue(path, out Object prefab)) return prefab;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f =>
				string.Equals(Path.GetFileNameWithoutExtension(f), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase)) : null;
			return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			if (systemTypeInstance.IsInstanceOfType(o)) return o;
			if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance) || systemTypeInstance.IsAbstract) return null;
			// A missing asset of a creatable type comes back as a blank new instance, where
			// Unity's Resources.Load returns null.
			o = (Object)Activator.CreateInstance(systemTypeInstance, true);
			o.name = Path.GetFileName(path);
			return o;
		}
		public static Object[] FindObjectsOfTypeAll(Type type) { return Object.FindObjectsOfType(type); }
		public static void UnloadUnusedAssets() { }
	}

	public static class Profiler
	{
		public static uint usedHeapSize { get { return (uint)GC.GetTotalMemory(false); } }
		public static uint GetMonoHeapSize() { return (uint)GC.GetGCMemoryInfo().HeapSizeBytes; }
		public static uint GetMonoUsedSize() { return (uint)GC.GetTotalMemory(false); }
		/// <summary>
		/// Always 0 in this stub; Unity measures the object's memory.
		/// </summary>
		public static int GetRuntimeMemorySize(Object o) { return 0; }
	}

	// No Java VM here: calls answer the default value, but getAndroidId (the Brabevik plugin's Android device id), which
	// this machine's own id stands in for: /etc/machine-id where present, else the machine's name.
	public class AndroidJavaObject : IDisposable
	{
		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (methodName != "getAndroidId") return default(T);
			return (T)(object)(File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
