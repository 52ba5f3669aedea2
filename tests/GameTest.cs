using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh, with its own PlayerPrefs file, and reads the log.
/// </summary>
public abstract class GameTest : System.IDisposable
{
	private readonly string m_Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".txt");
	protected readonly StringWriter m_Log = new StringWriter();

	protected GameTest()
	{
		System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", m_Prefs);
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		System.Console.SetOut(m_Log);
		Host.Reset();
	}

	public void Dispose()
	{
		File.Delete(m_Prefs);
	}

	protected static void StartRun(string difficulty)
	{
		GameScene.Tap("start");
		GameScene.Tap(difficulty);
	}

	// Drives in the lane's centre until a car is hit: patterns 3 and 4 block it.
	protected static void Crash()
	{
		for (int frame = 0; frame < 7200 && GameScene.screen == "game_menu"; frame++)
		{
			Host.Frame(GameScene.frameLength);
		}
		Assert.Equal("none", GameScene.screen);
	}

	protected static ButtonController Button(string ctrl)
	{
		return Object.FindObjectsOfType<ButtonController>().Single(b => b.m_CtrlName == ctrl);
	}
}
