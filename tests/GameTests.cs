/*
 * Plays the example's scenes through Program.Do in xUnit facts and checks the printed output,
 * active objects, Text contents and saved PlayerPrefs. xUnit makes a new GameTests for each fact,
 * and its constructor resets the static state that the scripts and stubs keep across scenes, then
 * captures standard output. Play loads a scene, or keeps the current one when given -1, then
 * clears the captured text and runs the commands. Tests run one at a time because all this state
 * is static and console redirection covers the whole process.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's build list through its commands, from fresh PlayerPrefs and a fresh start.
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// The static state reset here lives on between facts, since scenes and scripts keep it in
	/// statics. Standard error, where Debug writes, is discarded.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.pause = false;
		GameManager.missionStatus = false;
		loading_Manager.leveltoload = 1;
		Host.Scenes = Program.Build;
		Console.SetOut(output);
		Console.SetError(TextWriter.Null);
	}

	/// <summary>
	/// Output is cleared after loading, so the text returned holds only what the commands printed
	/// and not the load's own scene line.
	/// </summary>
	string Play(int scene, params string[] commands)
	{
		if (scene >= 0) Host.Load(scene);
		output.GetStringBuilder().Clear();
		foreach (var command in commands) Program.Do(command);
		return output.ToString();
	}

	/// <summary>
	/// Find sees only active objects of the loaded scene, so a prefab never counts as shown.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// Throws if the object is not shown or has no Text.
	/// </summary>
	static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	static int Saved(string key) { return PlayerPrefs.GetInt(key); }
	/// <summary>
	/// part is a regular expression.
	/// </summary>
	static int Count(string text, string part) { return Regex.Matches(text, part).Count; }

	[Fact]
	public void StartUpShowsAnAdThenLoadsTheMenuWhenTheTimerRunsOut()
	{
		// 4.9 s is 245 frames with the loading screen still up; 0.2 s more passes the timer, so
		// the two waits bracket its end.
		Assert.Contains("AdMob interstitial", Play(0, "wait 4.9"));
		Assert.True(Shown("loadingPanel"));
		Play(-1, "wait 0.2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuShowsTheSavedCarAfterLoadingAndItsButtonsWork()
	{
		PlayerPrefs.SetInt("Car", 3);
		Play(1, "wait 3.9");
		// A saved Car of 3 shows the clone of car04 while LoadingScreen is up and MainMenu is not.
		Assert.True(Shown("car04(Clone)") && Shown("LoadingScreen") && !Shown("MainMenu"));
		var pages = Play(-1, "wait 0.2", "click RateUs", "click MoreGames", "click privacypolicy");
		Assert.True(Shown("MainMenu") && !Shown("LoadingScreen"));
		// Each of the three buttons opens one https page.
		Assert.Equal(3, Count(pages, "open https://"));
		Play(-1, "click SelectCar");
		Assert.Equal("CarSelection", Application.loadedLevelName);
		// Reloading MainMenu and waiting past its loading screen lets Play through, since Click
		// refuses it while the MainMenu panel is hidden.
		Play(1, "wait 4.1", "click Play");
		Assert.Equal("ModeSelection", Application.loadedLevelName);
	}

	[Fact]
	public void PointsSavedByContinueUnlockACarWhoseChoiceIsSaved()
	{
		// Completes mission 01 (index 6) and saves its points with Continue; those points are
		// enough to unlock car 1 in CarSelection (index 2).
		Play(6, "wait 8", "enter BusStop", "wait 0.1", "click Continue");
		Play(2, "click NextButton", "wait 1");
		Assert.True(Shown("Select") && !Shown("C1Locked"));
		// The camera has moved to x = 10, where Program places objects1; a precision of 1 compares
		// to one decimal place.
		Assert.Equal(10, Camera.main.transform.position.x, 1);
		Play(-1, "click SelectButton");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.Equal(1, Saved("Car"));
	}

	[Fact]
	public void CarsLockBelow300And600PointsAndTheListWraps()
	{
		// Car 1 is locked below 300 points and car 2 below 600. Previous from the first car
		// reaches car 2, so the list wraps backwards.
		foreach (var (points, car, sign) in new[] { (299, 1, "C1Locked"), (300, 1, "Select"), (599, 2, "C2Locked"), (600, 2, "Select") })
		{
			PlayerPrefs.SetInt("totalScore", points);
			Play(2, car == 1 ? "click NextButton" : "click PreviousButton", "wait 0.02");
			Assert.True(Shown(sign), $"{sign} at {points}");
		}
		// Next from car 2 wraps forward, and the lock sign goes away.
		Play(-1, "click NextButton", "wait 0.02");
		Assert.True(Shown("Select") && !Shown("C2Locked"));
	}

	[Fact]
	public void CareerModeShowsTheUnlockedLevelsAndTheButtonsLoadTheirScenes()
	{
		PlayerPrefs.SetInt("Level01", 1);
		// 7.9 s is still inside ModeSelection's loading screen; 0.2 s more shows the level list.
		Play(3, "click CareerMode", "wait 7.9");
		Assert.True(Shown("loadingScreen") && !Shown("levelSelection"));
		Play(-1, "wait 0.2");
		// Level01 saved as 1 unlocks only the level02 button.
		Assert.True(Shown("levelSelection") && Shown("level02") && !Shown("level03"));
		Play(-1, "click Level02");
		Assert.Equal("02", Application.loadedLevelName);
		Play(3, "click FreeMode");
		Assert.Equal("FreeRoam", Application.loadedLevelName);
		Play(3, "click Back");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// With missionStatus set, ModeSelection opens on its level list.
		GameManager.missionStatus = true;
		Play(3, "wait 0.02");
		Assert.True(Shown("levelSelection") && !Shown("modeSelection"));
	}

	[Fact]
	public void ALevelButtonShowsOnlyForASavedOne()
	{
		// Only the value 1 unlocks the next button: Level01 of 2 leaves level02 hidden, while
		// Level02 of 1 shows level03.
		PlayerPrefs.SetInt("Level01", 2);
		PlayerPrefs.SetInt("Level02", 1);
		Play(3, "wait 0.02");
		Assert.True(!Shown("level02") && Shown("level03"));
	}

	[Fact]
	public void ReachingTheBusStopInTimeCompletesTheMission()
	{
		PlayerPrefs.SetInt("Car", 1);
		// After 7.2 s the Loading object still shows, and the saved car's clone wears textures0.
		Play(6, "wait 7.2");
		Assert.True(Shown("Loading"));
		Assert.Equal("textures0", GameObject.Find("cars1(Clone)").GetComponent<Renderer>().material.mainTexture.name);
		// The bus stop is reached 20.5 s in. Exactly one interstitial follows, from Unity Ads,
		// Level01 is saved and leveltoload stays 1.
		var ads = Play(-1, "wait 13.3", "enter BusStop", "wait 0.1");
		Assert.True(!Shown("Loading") && Shown("missionComplete"));
		Assert.Equal(new[] { "39", "39", "195", "292" }, new[] { Text("timeText"), Text("pointText"), Text("timeBonusText"), Text("scoreText") });
		Assert.Equal(1, Saved("Level01"));
		Assert.Equal(1, loading_Manager.leveltoload);
		Assert.Equal(1, Count(ads, "interstitial"));
		Assert.Contains("Unity Ads interstitial", ads);
	}

	[Fact]
	public void RunningOutOfTimeOrDrivingIntoTheWaterFailsTheMission()
	{
		// 60.1 s in all runs the clock out: time and audio stop, and a medium-rectangle banner and
		// two interstitials show.
		var ads = Play(6, "wait 8", "wait 52.1");
		Assert.True(Shown("missionFailed") && Time.timeScale == 0 && AudioListener.pause);
		Assert.Contains("AdMob banner MediumRectangle", ads);
		Assert.Equal(2, Count(ads, "interstitial"));
		Assert.Contains("Heyzap interstitial", ads);
		// Driving into the water fails the mission as well.
		Play(6, "wait 8", "enter Water", "wait 0.02");
		Assert.True(Shown("missionFailed") && Time.timeScale == 0);
	}

	[Fact]
	public void TheClockStopsWhileTimeIsFrozenAndOnceTheBusStopIsReached()
	{
		// Five seconds paused leave the clock at 51. After one resumed second and reaching the bus
		// stop, five more seconds leave both clock and points at 50.
		Play(6, "wait 8.5", "click Pause", "wait 5");
		Assert.Equal("51", Text("timeText"));
		Play(-1, "click Resume", "wait 1", "enter BusStop", "wait 5");
		Assert.Equal(new[] { "50", "50" }, new[] { Text("timeText"), Text("pointText") });
	}

	[Fact]
	public void MissionButtonsPauseResumeRestartLeaveAndContinue()
	{
		var ads = Play(6, "wait 8", "click Pause");
		Assert.True(Shown("pausePanel") && Time.timeScale == 0);
		Assert.Contains("Unity Ads interstitial", ads);
		Play(-1, "click Resume");
		Assert.True(!Shown("pausePanel") && Time.timeScale == 1);
		// Restart reloads mission 01, which prints its scene line.
		Assert.Contains("scene 01 (6)", Play(-1, "click Pause", "click Restart"));
		Play(-1, "click Pause", "click MainMenu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		PlayerPrefs.SetInt("totalScore", 100);
		Play(6, "wait 8", "enter BusStop", "wait 0.1");
		// Set directly before Continue: 100 already saved plus 152.9 saves 252, with the fraction
		// dropped.
		PointTextDisplay.totalScore = 152.9f;
		Play(-1, "click Continue");
		Assert.Equal(252, Saved("totalScore"));
		Assert.Equal("ModeSelection", Application.loadedLevelName);
	}

	[Fact]
	public void HoldingRResetsProgress()
	{
		for (int i = 1; i <= 8; i++) PlayerPrefs.SetInt("Level0" + i, 1);
		PlayerPrefs.SetInt("totalScore", 500);
		// Holding R for one frame clears levels 1 to 8 and the total score.
		Play(6, "key R");
		for (int i = 1; i <= 8; i++) Assert.Equal(0, Saved("Level0" + i));
		Assert.Equal(0, Saved("totalScore"));
	}

	[Fact]
	public void FreeRoamEnablesTheSavedCarAndScrollsTheRoad()
	{
		PlayerPrefs.SetInt("Car", 2);
		Play(5, "wait 1");
		Assert.True(Shown("objects2") && Shown("Cameras2") && !Shown("objects0") && !Shown("Cameras0"));
		var road = GameObject.Find("Road");
		// After 50 frames the offset is 0.1. Reversed for 25 frames, it falls back to 0.05,
		// compared to three decimal places.
		Assert.Equal(0.1f, road.GetComponent<Renderer>().material.mainTextureOffset.x, 3);
		road.GetComponent<AnimateTexture>().reverse = true;
		Play(-1, "wait 0.5");
		Assert.Equal(0.05f, road.GetComponent<Renderer>().material.mainTextureOffset.x, 3);
	}

	[Fact]
	public void LevelPanelsFreezeTimeAndNavigate()
	{
		Play(5, "click Pause");
		Assert.True(Shown("pausePanel") && Time.timeScale == 0);
		// LevelComplete is on no panel, so the click needs only the screen itself.
		Play(-1, "click Resume", "click LevelComplete");
		Assert.True(!Shown("pausePanel") && Shown("levelCompletePanel"));
		Play(-1, "click NextLevel");
		Assert.Equal("CarSelection", Application.loadedLevelName);
		Assert.Contains("scene FreeRoam (5)", Play(5, "click GameOver", "click Restart"));
		Play(-1, "click GameOver", "click MainMenu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play(5, "click Pause", "click Back");
		// Back on the pause panel loads build index 4, LevelSelection.
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void ClosingTheAdEndsLoadingOnlyInTheFirstSceneAndModeSelection()
	{
		// Closing the ad ends loading in the first scene and in ModeSelection's career loading,
		// but not in MainMenu or in a mission.
		Play(0, "wait 0.1", "close", "wait 0.02");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play(-1, "wait 0.1", "close", "wait 0.1");
		Assert.True(Shown("LoadingScreen"));
		Play(3, "click CareerMode", "wait 0.1", "close", "wait 0.02");
		Assert.True(Shown("levelSelection"));
		Play(6, "wait 0.1", "close", "wait 0.1");
		Assert.True(Shown("Loading"));
	}
}
