// Stand-in for the Unity engine's services: the application, saved settings, input, time and the
// console. Nothing is drawn and no device is read: the host program sets the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian,
		Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Application
	{
		// The host's frames last 1/targetFrameRate seconds.
		public static int targetFrameRate = 60;

		// Set by Quit: the host stops.
		public static bool quitRequested { get; internal set; }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			quitRequested = true;
		}

		// No browser here: the address is printed.
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}

		// From the current UI culture: en gives English, ru Russian; Unknown where none fits.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string iso = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				SystemLanguage lang;
				if (Enum.TryParse(new CultureInfo(iso).EnglishName, out lang))
				{
					return lang;
				}
				return SystemLanguage.Unknown;
			}
		}
	}

	// Kept in a small file of key=value lines, so values survive to the next start. The file is
	// named by the PLAYERPREFS_FILE environment variable, else playerprefs.txt in the working folder.
	public static class PlayerPrefs
	{
		private static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
		}

		private static Dictionary<string, int> Load()
		{
			Dictionary<string, int> values = new Dictionary<string, int>();
			if (File.Exists(FilePath))
			{
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] kv = line.Split('=');
					values[kv[0]] = int.Parse(kv[1], CultureInfo.InvariantCulture);
				}
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Load().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> values = Load();
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in values)
			{
				lines.Add(kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(FilePath, lines);
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		private static bool s_BackPressed;
		private static bool s_BackDown;

		// Only x is used: the tilt, -1 to 1, that the host sets.
		public static Vector3 acceleration;

		// The back key: down for the one frame after the host presses it.
		public static void PressBack()
		{
			s_BackPressed = true;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == KeyCode.Escape && s_BackDown;
		}

		internal static void NextFrame()
		{
			s_BackDown = s_BackPressed;
			s_BackPressed = false;
		}

		internal static void Reset()
		{
			s_BackDown = s_BackPressed = false;
			acceleration = Vector3.zero;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
