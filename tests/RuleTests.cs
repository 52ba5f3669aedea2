/*
 * Tests the smaller rules the game relies on. These cover wrapping an index into a range, falling
 * back between languages and formatting text, and a repeated game over.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that play rests on.
/// </summary>
public class RuleTests : GameTest
{
	[Fact]
	public void WrapIndexWrapsNegativesAndPastTheEnd()
	{
		// The range 0 to 23 includes both ends, so indexes wrap every 24. For example, -2 becomes
		// 22, -24 becomes 0 and 25 becomes 1.
		Assert.Equal(22, UtilFuncs.WrapIndex(-2, 0, 23));
		Assert.Equal(0, UtilFuncs.WrapIndex(-24, 0, 23));
		Assert.Equal(1, UtilFuncs.WrapIndex(25, 0, 23));
		Assert.Equal(23, UtilFuncs.WrapIndex(23, 0, 23));
	}

	[Fact]
	public void LocalizationFallsBackKeepsUnknownKeysAndFormats()
	{
		// French has no translation, so the language falls back to English.
		System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("fr-FR");
		GameScene.Build();

		Assert.Equal(SystemLanguage.English, GameLocalization.language);
		Assert.Equal("no_such_key", GameLocalization.GetString("no_such_key"));
		Assert.Equal("Best: 12", GameLocalization.GetString("gameover_menu_bestscore", 12));
		Assert.Equal(new[] { SystemLanguage.English, SystemLanguage.Russian }, GameLocalization.GetAvailableLanguages().Select(l => l.m_Language));
		GameLocalization.language = SystemLanguage.Russian;
		Assert.Equal("Старт", GameLocalization.GetString("start"));
	}

	[Fact]
	public void GameOverCountsOnceAndWritesOnlyANewBest()
	{
		PlayerPrefs.SetInt("BestScoreHard", 100000);
		GameScene.Build();
		GameScene.Tap("highscore");
		List<string> posted = new List<string>();
		GPGManager.submitScoreSucceededEvent += (board, report) => posted.Add(board);
		StartRun("hard");
		Crash();
		// A second GameOver call after the crash posts nothing more. The lower score also leaves
		// the hard best at 100000 and does not touch the easy best.
		GameController.GameOver();

		Assert.Equal(new[] { "board_hard" }, posted);
		Assert.Equal(100000, PlayerPrefs.GetInt("BestScoreHard", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("BestScoreEasy", 0));
	}
}
