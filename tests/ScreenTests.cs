/*
 * Checks the menu screens, each loaded through Play.Level: button taps and the Escape key moving
 * between levels, and the PlayerPrefs values that car selection, options, high scores and game
 * over save or read. The assembly attribute stops xUnit from running tests in parallel, which
 * matters because every test works through the static Engine and the shared PlayerPrefs.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScreenTests
{
	[Fact]
	public void MainMenuButtonsAndBackKey()
	{
		Play.Level("MainMenu");
		Play.Tap("optionBtn");
		Assert.Equal("Options", Play.Current);
		Assert.Contains("ad AdMob interstitial", Engine.events);
		// Escape from Options returns to MainMenu, where the score button is then found.
		Play.Key(KeyCode.Escape);
		Play.Tap("scoreBtn");
		Assert.Equal("HighScores", Play.Current);
		Play.Key(KeyCode.Escape);
		// The rate and more buttons each open an https link and leave MainMenu current.
		Play.Tap("rateBtn");
		Play.Tap("moreBtn");
		Assert.Equal(2, Engine.events.FindAll(e => e.StartsWith("open https://")).Count);
		Assert.Equal("MainMenu", Play.Current);
		Play.Key(KeyCode.Escape);
		Assert.Equal("Quit", Play.Current);
		Play.Tap("noBtn");
		Play.Tap("playBtn");
		Assert.Equal("CarSelection", Play.Current);
	}

	[Fact]
	public void CarSelectionSavesTheCar()
	{
		Play.Level("CarSelection");
		// The second car's button saves Players as 1, loads TestTrack and shows car2 only.
		Play.Tap("car2Btn");
		Assert.Equal(1, PlayerPrefs.GetInt("Players"));
		Assert.Equal("TestTrack", Play.Current);
		PathGeneration track = GameObject.Find("GeneralScripts").GetComponent<PathGeneration>();
		Assert.True(track.car2.activeSelf);
		Assert.False(track.car1.activeSelf);
	}

	[Fact]
	public void OptionsSaveTheTogglesAndTheMusicFollows()
	{
		Play.Level("Options");
		AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
		// Taps use fractions of the screen. The point at 0.45 toggles Audio between 2 and 1, and
		// the music follows; 0.55 does the same for Sound.
		Play.Tap(0.77f, 0.45f);
		Assert.Equal(2, PlayerPrefs.GetInt("Audio"));
		Assert.False(music.enabled);
		Assert.True(Play.Drawn("button off"));
		Play.Tap(0.77f, 0.45f);
		Assert.Equal(1, PlayerPrefs.GetInt("Audio"));
		Assert.True(music.enabled);
		Play.Tap(0.77f, 0.55f);
		Assert.Equal(2, PlayerPrefs.GetInt("Sound"));
		Play.Tap(0.77f, 0.55f);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
	}

	[Fact]
	public void HighScoresShowsTheBest()
	{
		Play.Level("HighScores");
		// HighScorer is set after loading, so the label drawn on the next frame shows that it is
		// read while the screen runs.
		PlayerPrefs.SetFloat("HighScorer", 4321);
		Play.Frames(1);
		Assert.True(Play.Drawn("label 4321"));
		Play.Key(KeyCode.Escape);
		Assert.Equal("MainMenu", Play.Current);
	}

	[Fact]
	public void QuitScreenButtonsAndBackKey()
	{
		Play.Level("Quit");
		Play.Tap("rateBtn");
		Assert.Contains(Engine.events, e => e.StartsWith("open https://"));
		Play.Tap("yesBtn");
		Assert.True(Engine.quit);

		Play.Level("Quit");
		Play.Key(KeyCode.Escape);
		// Escape on Quit logs the exit ad and then the quit, as the two events right after the
		// first.
		Assert.Equal(new[] { "ad StartApp, then exit", "quit" }, Engine.events.GetRange(1, 2));

		Play.Level("Quit");
		Play.Tap("noBtn");
		Assert.Equal("MainMenu", Play.Current);
		Assert.False(Engine.quit);
	}

	[Fact]
	public void GameOverShowsTheRunAndKeepsTheBestScore()
	{
		Play.Level("GameOver");
		PlayerPrefs.SetFloat("HighScorer", 300);
		PlayerPrefs.SetFloat("Score", 200);
		PlayerPrefs.SetFloat("Distance", 340);
		PlayerPrefs.SetFloat("Coins", 6);
		Play.Frames(1);
		// HighScorer 300 beats Score 200 and is kept. After Score becomes 450, one frame raises
		// HighScorer to 450.
		Assert.Equal(300, PlayerPrefs.GetFloat("HighScorer"));
		Assert.True(Play.Drawn("label 6") && Play.Drawn("label 340 m") && Play.Drawn("label 200"));
		PlayerPrefs.SetFloat("Score", 450);
		Play.Frames(1);
		Assert.Equal(450, PlayerPrefs.GetFloat("HighScorer"));
		Play.Tap("replayBtn");
		Assert.Equal("TestTrack", Play.Current);

		Play.Level("GameOver");
		Play.Tap("menuBtn");
		Assert.Equal("MainMenu", Play.Current);
		Assert.Contains("ad AdMob interstitial", Engine.events);
	}
}
