/*
 * Xunit tests that drive the console host in Example and check the game's scenes through what they
 * leave behind: active panels, PlayerPrefs, object positions, static flags and the ad lines
 * printed to the console. The constructor resets every static the tests touch and captures console
 * output, so each test starts from an empty prefs store and normal time scale. Most tests load a
 * scene with Example.Load, then step it with Example.Command or Scene.Frame. Parallel runs are
 * turned off because every test shares the same static scene, prefs and console.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Receives every console line, including the ad prints that Ads counts.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	public GameTests ()
	{
		// The test class is built anew for each test, but prefs, scores, flags and time scale are
		// static, so each is reset here.
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		AITrafic.score = 0;
		repeatTrack.intD = 0;
		GameMenu.Gameover = GameMenu.GameComplete = false;
		Application.quitting = false;
		Console.SetOut (output);
	}

	/// <summary>
	/// First object in the loaded scene with that name; throws when there is none.
	/// </summary>
	static GameObject Find (string name) { return Scene.objects.First (o => o.name == name); }
	/// <summary>
	/// Prefabs are not in Scene.objects, so this finds a script on an object that is in play, not
	/// on a prefab.
	/// </summary>
	static T Script<T> () { return Scene.objects.SelectMany (o => o.scripts).OfType<T> ().First (); }
	/// <summary>
	/// The active panel names, joined as in the host's status line.
	/// </summary>
	static string Shown () { return string.Join (" ", Example.panels.Where (p => p.activeSelf).Select (p => p.name)); }
	/// <summary>
	/// Counts "Ad: banner" or "Ad: interstitial" lines printed since the test began.
	/// </summary>
	int Ads (string kind) { return Regex.Matches (output.ToString (), "Ad: " + kind).Count; }

	[Fact]
	public void MainMenuShowsOnePanelAtATimeThenPlaysOrQuits ()
	{
		Example.Load ("Main Menu");
		Assert.Equal ("Main", Shown ());
		Assert.Equal (1, Ads ("banner"));
		foreach (string step in new[] { "OnClickveh selectveh", "OnClickBack Main", "OnClickmap selectmap", "OnClickBack Main", "OnClickSetting Setting", "OnClickNo Main", "OnClickHelp Help", "OnClickNo Main" }) {
			Example.Command (step.Split (' ') [0]);
			Assert.Equal (step.Split (' ') [1], Shown ());
		}
		// Escape opens the quit prompt once until Back or No.
		Example.Command ("Escape");
		Example.Command ("Escape");
		Assert.Equal ("Quit", Shown ());
		Assert.Equal (1, Ads ("interstitial"));
		Example.Command ("OnClickBack");
		Example.Command ("Escape");
		Assert.Equal (2, Ads ("interstitial"));
		Example.Command ("OnClickYes");
		Assert.True (Application.quitting);
		// Sent directly rather than through Command, so no frame follows yet and the loading panel
		// can be checked before the pending load runs.
		Find ("Menu").SendMessage ("OnClickPlay");
		Assert.True (Find ("loading").activeSelf);
		Scene.Frame ();
		// World1 is build index 1.
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal ("World1", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectLoadsOpenLevelsAndRefusesLockedOnes ()
	{
		Example.Load ("World1");
		// With fresh prefs, "Level1:5" is unset, so LockLevel loads nothing and leaves PlayLevel
		// unset, which reads back as the empty default.
		Example.Command ("OnClickLevel 1.5");
		Assert.Equal ("World1", Application.loadedLevelName);
		Assert.Equal ("", PlayerPrefs.GetString ("PlayLevel"));
		Example.Command ("OnClickLevel 1.1");
		Assert.Equal ("Level1.1", Application.loadedLevelName);
		Assert.Equal ("1.1", PlayerPrefs.GetString ("PlayLevel"));
	}

	[Fact]
	public void LevelStartsInPlayAndCarriesTheLastScoreIntoBest ()
	{
		// Leftovers from an earlier run, to check that entering a level resets score, game-over
		// flag and time scale.
		PlayerPrefs.SetInt ("Score", 7);
		PlayerPrefs.SetInt ("BestScore", 3);
		PlayerPrefs.SetString ("GameOver", "true");
		Time.timeScale = 0;
		Example.Load ("Level1.1");
		Assert.Equal ("GamePlay", Shown ());
		Assert.Equal ("false", PlayerPrefs.GetString ("GameOver"));
		Assert.Equal ("false", PlayerPrefs.GetString ("Pause"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Score", -1));
		// The last score, 7, beats the stored best of 3 and becomes the best.
		Assert.Equal (7, PlayerPrefs.GetInt ("BestScore", 0));
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, Ads ("banner"));
		// A best score higher than the last score is kept.
		PlayerPrefs.SetInt ("Score", 2);
		Example.Load ("Level1.1");
		Assert.Equal (7, PlayerPrefs.GetInt ("BestScore", 0));
	}

	[Fact]
	public void RoadSectionJumpsAheadOnceTheBikeIsPastIt ()
	{
		Example.Load ("Level1.1");
		Transform road = Find ("TrackCurrent0").transform;
		Example.bike.transform.position.z = 176.75f;
		Scene.Frame ();
		Assert.Equal (0, road.position.z);
		Example.bike.transform.position.z = 176.76f;
		Scene.Frame ();
		// 2550 is five sections of 510: the first section moves past the last one, while the
		// second stays at 510.
		Assert.Equal (2550, road.position.z);
		Assert.Equal (510, Find ("TrackCurrent1").transform.position.z);
	}

	[Fact]
	public void RepeatCountRisesEvery762AndVehiclesRecordIt ()
	{
		Example.Load ("Level1.1");
		repeatTrack track = Script<repeatTrack> ();
		// After 761 frames the bike is at z 761; one more frame reaches 762 and the count becomes
		// 1, and 762 more reach 1524 for a count of 2.
		Example.Command ("ride 761");
		Assert.Equal (0, repeatTrack.intD);
		Example.Command ("ride 1");
		Assert.Equal (1, repeatTrack.intD);
		Assert.Equal (1470, track.zAxies);
		Example.Command ("ride 762");
		Assert.Equal (2, repeatTrack.intD);
		Assert.Equal (2740, track.zAxies);
		Example.Command ("ride 50");
		// The newest copy spawned; after a frame, its destoryObject has recorded the repeat count
		// of 2.
		GameObject vehicle = Scene.objects.Last (o => o.name.EndsWith ("(Clone)"));
		Scene.Frame ();
		Assert.Equal (2, vehicle.scripts.OfType<destoryObject> ().First ().count);
	}

	[Fact]
	public void PassingCarDistanceSpawnsOneVehicleAheadThatDrivesOn ()
	{
		Example.Load ("Level1.1");
		Example.Command ("ride 49");
		Assert.DoesNotContain (Scene.objects, o => o.name.EndsWith ("(Clone)"));
		// The bike reaches z 50 here, and exactly one vehicle is spawned.
		Example.Command ("ride 1");
		GameObject vehicle = Assert.Single (Scene.objects, o => o.name.EndsWith ("(Clone)"));
		Assert.Equal (100, vehicle.transform.position.y);
		Assert.Equal (550, vehicle.transform.position.z);
		Assert.Equal (100, Script<repeatTrack> ().carDistance);
		// Each kind is turned so that it drives the way the road runs.
		Scene.Frame ();
		// The precision of 3 rounds both values to three decimals, so float error in the 0.1 step
		// does not fail the check.
		Assert.Equal (550.1f, vehicle.transform.position.z, 3);
	}

	[Fact]
	public void TrafficStandsWhilePausedAndScoresWhenPassed ()
	{
		Example.Load ("Level1.1");
		// The first AITrafic in play is the one built waiting at z 20, because the prefabs are out
		// of the scene.
		Transform car = Script<AITrafic> ().transform;
		Time.timeScale = 0;
		float z = car.position.z;
		Scene.Frame ();
		Assert.Equal (z, car.position.z);
		Time.timeScale = 1;
		Scene.Frame ();
		Assert.True (car.position.z > z);
		Example.Command ("ride 30");
		Assert.True (PlayerPrefs.GetInt ("Score", 0) > 0);
		// One point a frame while the bike stays in the window behind the car.
		int score = PlayerPrefs.GetInt ("Score", 0);
		Example.bike.transform.position.z = car.position.z + 0.9f;
		Example.Command ("5");
		Assert.Equal (score + 5, PlayerPrefs.GetInt ("Score", 0));
	}

	[Fact]
	public void SpecialTrafficDrivesWhilePausedAndHaltsFiveSecondsWhenHit ()
	{
		Example.Load ("Level1.1");
		// The special vehicle built waiting at z 40.
		Transform car = Script<AITtraficSpecial> ().transform;
		Time.timeScale = 0;
		float z = car.position.z;
		Scene.Frame ();
		Assert.True (car.position.z > z);
		Time.timeScale = 1;
		Example.Command ("ride 50");
		Assert.True (Script<AITtraficSpecial> ().score > 0);
		Example.Command ("hit");
		z = car.position.z;
		// At 1/60 s a frame, five seconds are 300 frames: the hit's own frame plus 290 more stays
		// under that, and 20 more pass it.
		Example.Command ("290");
		Assert.Equal (z, car.position.z);
		Example.Command ("20");
		Assert.True (car.position.z > z);
		// One point a frame while the bike stays in the window behind it.
		int score = PlayerPrefs.GetInt ("Score", 0);
		Example.bike.transform.position.z = car.position.z + 1;
		Example.Command ("5");
		Assert.Equal (score + 5, PlayerPrefs.GetInt ("Score", 0));
	}

	[Fact]
	public void EscapePausesOnceAndResumeBringsPlayBack ()
	{
		Example.Load ("Level1.1");
		Example.Command ("Escape");
		Example.Command ("Escape");
		Assert.Equal ("Pause", Shown ());
		Assert.False (Example.bike.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (1, Ads ("interstitial"));
		Assert.Equal ("true", PlayerPrefs.GetString ("Pause"));
		Example.Command ("OnClickResume");
		Assert.Equal ("GamePlay", Shown ());
		Assert.True (Example.bike.activeSelf);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void GameOverShowsTheScoresAndTheCameraBehindTheBike ()
	{
		Example.Load ("Level1.1");
		Example.Command ("ride 30");
		string score = PlayerPrefs.GetInt ("Score", 0).ToString ();
		Example.Command ("crash");
		Example.Command ("Escape");
		Assert.Equal ("Over", Shown ());
		Assert.Equal (score, Script<GameMenu> ().showgoscore.text);
		Assert.Equal (score, Script<GameMenu> ().showbestscore.text);
		Assert.Equal (0, Time.timeScale);
		Assert.True (Find ("camBike").activeSelf);
		Assert.Equal (new Vector3 (0, 5, 20), Find ("camBike").transform.position);
	}

	[Fact]
	public void CompletingALevelOpensTheNextOnceAndTheLastOpensNothing ()
	{
		Example.Load ("Level1.2");
		Example.Command ("finish");
		Example.Command ("5");
		Assert.Equal ("Complete", Shown ());
		Assert.Equal (1, Ads ("interstitial"));
		Example.Command ("OnClickLevels");
		Assert.Equal ("World1", Application.loadedLevelName);
		// Level1.3 opens only because finishing Level1.2 set "Level1:3" to 1, which LockLevel
		// checks.
		Example.Command ("OnClickLevel 1.3");
		Assert.Equal ("Level1.3", Application.loadedLevelName);
		Example.Load ("Level1.9");
		Example.Command ("finish");
		// The world's last level unlocks no tenth level.
		Assert.Equal (0, PlayerPrefs.GetInt ("Level1:10", 0));
	}

	[Fact]
	public void RestartHomeAndNextLoadTheirScenes ()
	{
		Example.Load ("Level1.2");
		Example.Command ("ride 10");
		Example.Command ("Escape");
		Example.Command ("OnClickRestart");
		Assert.Equal ("Level1.2", Application.loadedLevelName);
		// Restart builds the scene again, so a new bike starts at z 0.
		Assert.Equal (0, Example.bike.transform.position.z);
		Assert.Equal (1, Time.timeScale);
		Example.Command ("OnClickHome");
		Assert.Equal ("Main Menu", Application.loadedLevelName);
		// With PlayLevel unset, the next level follows this scene's.
		Example.Load ("Level1.2");
		// Prefs were cleared and this test never went through the level select, so PlayLevel is
		// unset.
		Example.Command ("OnNextClick");
		Assert.Equal ("Level1.3", Application.loadedLevelName);
		Assert.Equal ("1.3", PlayerPrefs.GetString ("PlayLevel"));
		// A comma decimal locale reads "1.3" the same; a world's last level leads to the next world.
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		Thread.CurrentThread.CurrentCulture = new CultureInfo ("de-DE");
		try {
			Example.Command ("OnNextClick");
			Assert.Equal ("Level1.4", Application.loadedLevelName);
			// From "1.9" the next is "2.1"; with a single world, Level2.1 is not in the build
			// list, so only PlayLevel is checked.
			PlayerPrefs.SetString ("PlayLevel", "1.9");
			Example.Command ("OnNextClick");
			Assert.Equal ("2.1", PlayerPrefs.GetString ("PlayLevel"));
		} finally {
			// Restored so later tests on this thread parse numbers as before.
			Thread.CurrentThread.CurrentCulture = culture;
		}
	}

	[Fact]
	public void ScoreTextShowsTheStoredScore ()
	{
		Example.Load ("Level1.1");
		PlayerPrefs.SetInt ("Score", 42);
		// One frame lets the scene's scripts copy the stored score into the label.
		Scene.Frame ();
		Assert.Equal ("42", Script<GameMenu> ().Showcore.text);
	}
}
