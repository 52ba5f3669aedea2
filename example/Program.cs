using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game and plays it from typed commands, one a line: tap CTRL, back, tilt X,
/// wait SECONDS, quit.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameScene.Build();
		Console.WriteLine(GameScene.Describe());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words[1] : "0";
			float value;
			float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
			switch (words.Length > 0 ? words[0] : string.Empty)
			{
			case "tap":
				if (!GameScene.Tap(arg))
				{
					Console.WriteLine("No visible button " + arg);
				}
				break;
			case "back":
				GameScene.Back();
				break;
			case "tilt":
				Input.acceleration = new Vector3(Mathf.Clamp(value, -1, 1), 0, 0);
				break;
			case "wait":
				GameScene.Wait(value);
				break;
			case "quit":
				return;
			default:
				Console.WriteLine("Commands: tap CTRL, back, tilt X, wait SECONDS, quit");
				break;
			}
			Console.WriteLine(GameScene.Describe());
		}
	}
}
