/*
 * Drives a main menu by switching seven panel GameObjects on and off, with CheckQuit recording
 * whether the main panel is up. Start shows the main panel and a banner ad. Pressing Escape from
 * there opens the quit prompt and shows an interstitial ad. The button handlers switch panels,
 * load scene index 1 to play, or quit the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	public GameObject Main, Setting, Help, Quit, loading, selectveh, selectmap;
	/// <summary>
	/// True only while the main panel is shown; it gates the Escape check so the quit prompt cannot
	/// open from the other panels.
	/// </summary>
	public bool CheckQuit;

	public ShowAds ads;

	// Use this for initialization
	private void Start () 
	{
		loading.SetActive (false);
		Main.SetActive (true);
		selectveh.SetActive (false);
		selectmap.SetActive (false);
		Setting.SetActive (false);
		Help.SetActive (false);
		Quit.SetActive (false);
		// Enables the Escape handler in Update from the first frame.
		CheckQuit = true;
		ads.ShowBanner ();
	}
	
	// Update is called once per frame
	private void Update () {
		// GetKeyDown fires once per press, and clearing CheckQuit below stops further presses from
		// running this again until a handler sets it back to true.
		if (Input.GetKeyDown (KeyCode.Escape) && CheckQuit) {
			Main.SetActive (false);
			Setting.SetActive (false);
			Help.SetActive (false);
			Quit.SetActive (true);
			CheckQuit = false;
			selectveh.SetActive (false);
			selectmap.SetActive (false);
			ads.ShowInterstitial ();
		}	
	}
	
	public void OnClickPlay()
	{
		// Loads the scene at build index 1 in the build settings.
		Application.LoadLevel(1);
		loading.SetActive (true);
	}
	
	public void OnClickveh()
	{
		Main.SetActive (false);
		Setting.SetActive (false);
		Help.SetActive (false);
		Quit.SetActive (false);
		CheckQuit = false;
		selectveh.SetActive (true);
		selectmap.SetActive (false);
	}
	
	public void OnClickmap()
	{
		Main.SetActive (false);
		Setting.SetActive (false);
		Help.SetActive (false);
		Quit.SetActive (false);
		CheckQuit = false;
		selectveh.SetActive (false);
		selectmap.SetActive (true);
	}
	
	public void OnClickSetting ()
	{
		Main.SetActive (false);
		Setting.SetActive (true);
		Help.SetActive (false);
		Quit.SetActive (false);
		CheckQuit = false;
	}
	
	public void OnClickHelp()
	{
		Main.SetActive (false);
		Setting.SetActive (false);
		Help.SetActive (true);
		Quit.SetActive (false);
		CheckQuit = false;
	}

	/// <summary>
	/// Same reset as OnClickBack: only the main panel stays active and Escape works again.
	/// </summary>
	public void OnClickNo ()

	{
		Main.SetActive (true);
		Setting.SetActive (false);
		Help.SetActive (false);
		Quit.SetActive (false);
		selectveh.SetActive (false);
		selectmap.SetActive (false);
		CheckQuit = true;
	}

	public void OnClickBack ()
	{
		Main.SetActive (true);
		Setting.SetActive (false);
		Help.SetActive (false);
		Quit.SetActive (false);
		selectveh.SetActive (false);
		selectmap.SetActive (false);
		CheckQuit = true;
	}

	public void OnClickYes()
	{
		// Application.Quit has no effect when running inside the Unity editor.
		Application.Quit ();
	}
}
