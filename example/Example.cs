// Unity's part for this game, as a console host: the build list, each scene built in code from the
// game's scripts (art is not rebuilt, so objects are blank), and frames played from typed input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
	/// <summary>
	/// Every panel built for the current scene, in build order; Build clears it, so Status and the
	/// tests only ever see the loaded scene's panels.
	/// </summary>
	public static List<GameObject> panels = new List<GameObject> ();
	/// <summary>
	/// Set only when a level scene is built; in the menus it still points at the last level's bike,
	/// so Command's ride and hit only make sense inside a level.
	/// </summary>
	public static GameObject bike;
	/// <summary>
	/// Counts Build calls; Command compares it before and after a command to tell whether that
	/// command loaded a scene.
	/// </summary>
	static int builds;

	/// <summary>
	/// Build order: index 0 is "Main Menu", 1 is "World1", then "Level1.1" to "Level1.9" for one
	/// world of nine levels, 11 names in all; LoadLevel by index and loadedLevel both use this
	/// order.
	/// </summary>
	public static string[] Levels ()
	{
		List<string> levels = new List<string> { "Main Menu", "World1" };
		for (int world = 1; world <= LockLevel.worlds; world++)
			for (int level = 1; level <= LockLevel.levels; level++)
				levels.Add ("Level" + world + "." + level);
		return levels.ToArray ();
	}

	/// <summary>
	/// Registers the object in panels so its active state shows up in the status line.
	/// </summary>
	static GameObject Panel (string name)
	{
		GameObject panel = new GameObject (name);
		panels.Add (panel);
		return panel;
	}

	static Text Label (string name) { return new GameObject (name).AddComponent<Text> (); }

	// A vehicle turned as repeatTrack spawns its kind: AITrafic by 180, AITtraficSpecial not.
	static GameObject Car<T> (float turn) where T : MonoBehaviour, new()
	{
		// The "car" tag is what hit and the status line use to find vehicles.
		GameObject car = new GameObject ("car") { tag = "car" };
		car.AddComponent<T> ();
		car.AddComponent<destoryObject> ();
		car.transform.rotation = Quaternion.Euler (0, turn, 0);
		return car;
	}

	/// <summary>
	/// Called by Scene.Load after the previous scene's objects are cleared; any name other than the
	/// two menus builds a level.
	/// </summary>
	public static void Build (string scene)
	{
		panels.Clear ();
		builds++;
		if (scene == "Main Menu") {
			MainMenu menu = new GameObject ("Menu").AddComponent<MainMenu> ();
			menu.Main = Panel ("Main");
			menu.Setting = Panel ("Setting");
			menu.Help = Panel ("Help");
			menu.Quit = Panel ("Quit");
			menu.loading = Panel ("loading");
			menu.selectveh = Panel ("selectveh");
			menu.selectmap = Panel ("selectmap");
			menu.ads = menu.gameObject.AddComponent<ShowAds> ();
		} else if (scene == "World1") {
			new GameObject ("Levels").AddComponent<LockLevel> ();
		} else {
			bike = new GameObject ("bike") { tag = "bike" };
			GameObject game = new GameObject ("Game");
			repeatTrack track = game.AddComponent<repeatTrack> ();
			GameMenu menu = game.AddComponent<GameMenu> ();
			menu.ads = game.AddComponent<ShowAds> ();
			track.Bike = menu.car = bike;
			track.camBike = new GameObject ("camBike");
			track.child = new GameObject ("child");
			// Five road sections 510 apart, at z 0, 510, 1020, 1530 and 2040, each handed to the
			// repeatTrack field of the same name; GetField finds only public fields, so a missing
			// name makes SetValue throw.
			for (int i = 0; i < 5; i++) {
				GameObject road = new GameObject ("TrackCurrent" + i);
				road.transform.position = new Vector3 (0, 0, 510 * i);
				road.AddComponent<TrackScript> ().bike = bike.transform;
				typeof(repeatTrack).GetField (road.name).SetValue (track, road);
			}
			for (int i = 1; i <= 12; i++) {
				// vic2, vic3 and vic9 are the special kind with no turn; the other nine are
				// AITrafic turned 180.
				GameObject vic = i == 2 || i == 3 || i == 9 ? Car<AITtraficSpecial> (0) : Car<AITrafic> (180);
				vic.name = "vic" + i;
				// Taken out of the scene at once, so the prefab gets no Start or Update and is not
				// counted; only its copies enter play.
				Scene.Prefab (vic);
				typeof(repeatTrack).GetField (vic.name).SetValue (track, vic);
			}
			// No physics here to drop the spawned vehicles onto the road, so two wait on it ahead.
			Car<AITrafic> (180).transform.position = new Vector3 (0, 0, 20);
			Car<AITtraficSpecial> (0).transform.position = new Vector3 (0, 0, 40);
			track.mainpanel = menu.GamePlay = Panel ("GamePlay");
			track.pausepanel = menu.PausePanel = Panel ("Pause");
			track.completepanel = menu.CompletePanel = Panel ("Complete");
			menu.OverPanel = Panel ("Over");
			menu.ShowTime = Label ("ShowTime");
			menu.Showcore = Label ("Showcore");
			menu.showgoscore = Label ("showgoscore");
			menu.showbestscore = Label ("showbestscore");
		}
	}

	// Loads a scene as Unity does at start, and plays its first frame.
	public static void Load (string scene)
	{
		// The build list and the builder must be set first: LoadLevel refuses names not in levels,
		// and Frame calls build.
		Application.levels = Levels ();
		Application.build = Build;
		Application.LoadLevel (scene);
		// The first frame only swaps the scene in at its end, after running whatever was loaded
		// before; the second runs the new scene's Start and Update.
		Scene.Frame ();
		Scene.Frame ();
	}

	/// <summary>
	/// Tried in order: a number plays that many frames ("5" plays five); "ride N" moves the bike 1
	/// forward before each of N frames; a KeyCode name is pressed for one frame; then hit, crash
	/// and finish; anything else is sent as a message to every object.
	/// </summary>
	public static void Command (string line)
	{
		string[] words = line.Split (' ');
		int frames, built = builds;
		KeyCode key;
		if (int.TryParse (line, out frames))
			for (; frames > 0; frames--)
				Scene.Frame ();
		else if (words [0] == "ride" && words.Length == 2)
			for (frames = int.Parse (words [1]); frames > 0; frames--) {
				bike.transform.position.z++;
				Scene.Frame ();
			}
		else if (Enum.TryParse (line, out key)) {
			Input.Press (key);
			Scene.Frame ();
		} else if (line == "hit") {
			// Collides the bike with the nearest car; with no car in the scene, First throws.
			Scene.Collide (bike, Scene.objects.Where (o => o.tag == "car").OrderBy (o => Vector3.Distance (o.transform.position, bike.transform.position)).First ());
			Scene.Frame ();
		} else if (line == "crash") {
			GameMenu.Gameover = true;
			PlayerPrefs.SetString ("GameOver", "true");
			Scene.Frame ();
		} else if (line == "finish") {
			GameMenu.GameComplete = true;
			Scene.Frame ();
		} else if (Scene.objects.ToList ().Select (o => o.SendMessage (words [0], words.Length > 1 ? words [1] : null)).ToList ().Contains (true))
			Scene.Frame ();
		else {
			Console.WriteLine ("Unknown command or method: " + line);
			return;
		}
		// A scene loaded by the command starts in the next frame.
		if (builds != built)
			Scene.Frame ();
		// Skipped for unknown commands, which return above.
		Status ();
	}

	static void Status ()
	{
		string status = Application.loadedLevelName + " | " + string.Join (" ", panels.Where (p => p.activeSelf).Select (p => p.name))
			+ " | Score " + PlayerPrefs.GetInt ("Score", 0) + " BestScore " + PlayerPrefs.GetInt ("BestScore", 0);
		if (Application.loadedLevelName.StartsWith ("Level"))
			status += " | bike z " + bike.transform.position.z + " cars " + Scene.objects.Count (o => o.tag == "car");
		// In a level the line also shows the bike's z and the count of car objects, prefabs
		// excluded.
		Console.WriteLine (status + " | timeScale " + Time.timeScale);
	}

	public static void Main ()
	{
		Load ("Main Menu");
		Status ();
		string line;
		// Runs until Application.Quit sets quitting or input ends; blank lines are ignored.
		while (!Application.quitting && (line = Console.ReadLine ()) != null)
			if (line.Trim () != "")
				Command (line.Trim ());
	}
}
