/*
 * Runs the level: it sets up the panels and resets the stored flags and score, then watches the
 * bike every frame. Game state lives in PlayerPrefs as the strings "true" and "false" under the
 * keys "GameOver" and "Pause". Escape sets Pause. A game over switches to a chase camera. Every
 * 762 units of bike travel, the counters advance. About every 50 units, one of twelve vehicle
 * prefabs is spawned 500 units ahead of the bike.
 */
using UnityEngine;

[System.Serializable]
public class repeatTrack : MonoBehaviour
{
	public GameObject Track;
	public GameObject Bike;
    public GameObject mainpanel;
    public GameObject pausepanel;
    public GameObject completepanel;
	public GameObject TrackCurrent0;
	public GameObject TrackCurrent1;
	public GameObject TrackCurrent2;
	public GameObject TrackCurrent3;
	public GameObject TrackCurrent4;
		public GameObject vic1;
	public GameObject vic2;
	public GameObject vic3;
	public GameObject vic4;
	public GameObject vic5;
	public GameObject vic6;
	public GameObject vic7;
	public GameObject vic8;
	public GameObject vic9;
	public GameObject vic10;
	public GameObject vic11;
	public GameObject vic12;
	public GameObject cube;
	[System.NonSerialized]
	public static int intD;
	public int z;
	public int carDistance;
	public int zAxies;
	public int trackFar;
	public GUISkin myGUISkin;
	public int trackMovedCurrent;
	public GameObject camBike;
	public GameObject child;
    public bool adbol;
	public Vector3 TellCamNextLocation;


	public void Start ()
	{
        mainpanel.SetActive(true);
        completepanel.SetActive(false);
        pausepanel.SetActive(false);
          adbol = false;
		PlayerPrefs.SetString ("GameOver", "false");
		PlayerPrefs.SetString ("Pause", "false");
		PlayerPrefs.Save ();
		trackMovedCurrent = 0;
		// The first vehicle spawns once the bike is 50 units past its start.
		carDistance = (int)(Bike.transform.position.z + 50);
		z = (int)Bike.transform.position.z;

		zAxies = (int)Bike.transform.position.z;
		trackFar = 1470;
		// The last run's Score must be compared with BestScore before Score is zeroed below, or
		// that score would be lost.
		if (PlayerPrefs.GetInt ("BestScore", 0) < PlayerPrefs.GetInt ("Score", 0)) {
			PlayerPrefs.SetInt ("BestScore", PlayerPrefs.GetInt ("Score", 0));
			PlayerPrefs.Save ();
		}
		PlayerPrefs.SetInt ("Score", 0);
		PlayerPrefs.SetInt ("Banner", 0);
		PlayerPrefs.Save ();

	}
	public void Update ()
	{
		// Escape only sets Pause while the game is running and not already paused. Nothing here
		// clears the flag again.
		if (PlayerPrefs.GetString ("GameOver", "false") == "false")
			if (PlayerPrefs.GetString ("Pause", "false") == "false")
				if (Input.GetKeyDown (KeyCode.Escape)) {
					PlayerPrefs.SetString ("Pause", "true");
					PlayerPrefs.Save ();
				}

		// The chase camera is placed 5 units above and 10 units behind the bike on every frame, so
		// it follows the bike after a game over.
		if (PlayerPrefs.GetString ("GameOver", "false") == "true") {
			child.SetActiveRecursively (false);
			camBike.SetActiveRecursively (true);
			camBike.transform.position = new Vector3 (Bike.transform.position.x, Bike.transform.position.y + 5, Bike.transform.position.z - 10);
		} else {
			adbol = false;
			camBike.SetActiveRecursively (false);
		}


			
		// Example: the bike starts at z 0. At z 762, intD becomes 1, z becomes 762 and zAxies
		// becomes 1470. At z 1524, zAxies becomes 2740, because the step after the first is 1270.
		// A negative zAxies is made positive before the step is added.
		if (z + 762 <= Bike.transform.position.z) {
			intD = intD + 1;
			z = (int)Bike.transform.position.z;
			if (zAxies < 0) {
				zAxies = zAxies * -1;
				zAxies = zAxies + trackFar;
			} else {
				zAxies = zAxies + trackFar;
			}
			trackFar = 1270;
		}
		// Random.Range with integers leaves out its upper bound, so r is between 1 and 12. Each
		// branch spawns its prefab at y 100 with its own x position and rotation.
		if (carDistance <= Bike.transform.position.z) {
			carDistance = (int)(Bike.transform.position.z + 50);
			int r = Random.Range (1, 13);
			if (r == 1) 
				Instantiate (vic1, new Vector3 (-38.6147f, 100, Bike.transform.position.z + 500), Quaternion.Euler (0, 180, 0));
			else if (r == 2) 
				Instantiate (vic2, new Vector3 (-37.32055f, 100, Bike.transform.position.z + 500), Quaternion.Euler (0, 0, 0));
			else if (r == 3) 
				Instantiate (vic3, new Vector3 (-28.28593f, 100, Bike.transform.position.z + 500), Quaternion.Euler (0, 0, 0));
			else if (r == 4) 
				Instantiate (vic4, new Vector3 (-24.48719f, 100, Bike.transform.position.z + 500), Quaternion.Euler (0, 180, 0));
			else if (r == 5) 
				Instantiate (vic5, new Vector3 (-32.79954f, 100, Bike.transform.position.z + 500), Quaternion.Euler (0, 180, 0));
			else if (r == 6) 
				Instantiate (vic6, new Vector3 (-22.08209f, 100, Bike.transform.position.z + 500), Quaternion.Euler (0, 180, 0));
			else if (r == 7) 
				Instantiate (vic7, new Vector3 (-36.692f, 100, Bike.transform.position.z + 500), Quaternion.Euler (0, 180, 0));
			else if (r == 8) 
				Instantiate (vic8, new Vector3 (-31.16408f, 100, Bike.transform.position.z + 500), Quaternion.Euler (0, 180, 0));
			else if (r == 9) 
				Instantiate (vic9, new Vector3 (-36.95224f, 100, Bike.transform.position.z + 500), Quaternion.Euler (0, 0, 0));
			else if (r == 10) 
				Instantiate (vic10, new Vector3 (-21.15048f, 100, Bike.transform.position.z + 500), Quaternion.Euler (0, 180, 0));
			else if (r == 11) 
				Instantiate (vic11, new Vector3 (-27.4079f, 100, Bike.transform.position.z + 500), Quaternion.Euler (0, 180, 0));
			else if (r == 12) 
				Instantiate (vic12, new Vector3 (-18.62571f, 100, Bike.transform.position.z + 500), Quaternion.Euler (0, 180, 0));
		}
	}
}
