/*
 * Drives a level's in-game menu. Start shows the gameplay UI and car and clears the static
 * end-of-game flags. Update opens the pause menu on Escape and reacts when Gameover or
 * GameComplete becomes true. Pause, game over and completion freeze play with Time.timeScale = 0,
 * swap the active panel and show an interstitial ad, and every scene-loading button sets the scale
 * back to 1 first. Progress lives in PlayerPrefs: game over raises BestScore from Score,
 * completion writes an unlock key for the following level, and Next advances the stored
 * "PlayLevel" pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameMenu : MonoBehaviour
{
    public GameObject GamePlay;
    public GameObject PausePanel;
    public GameObject CompletePanel;
    public GameObject OverPanel;

    public float Timer;
    public int Score;
    public bool CheckPause;
    public bool CheckTime;
    /// <summary>
    /// Update polls both flags every frame, so setting either to true opens the game-over or
    /// completion panel on the next frame.
    /// </summary>
    public static bool Gameover;
    public static bool GameComplete;

    public Text ShowTime;
    public Text Showcore;
    public Text showgoscore;
    public Text showbestscore;

   public  string currentLevel;

    public int worldIndex;
    public int levelIndex;

    public GameObject car;
    public ShowAds ads;

    // Use this for initialization
    void Start()
    {
        car.SetActive(true);
        GamePlay.SetActive(true);
        PausePanel.SetActive(false);
        CompletePanel.SetActive(false);
        OverPanel.SetActive(false);
        CheckPause = true;
        CheckTime = true;
        // These flags are static and keep their values across scene loads, so each new level must
        // clear them here.
        Gameover = false;
        GameComplete = false;
        currentLevel = Application.loadedLevelName;
        // Time.timeScale also survives scene loads, so a level entered from a frozen menu would
        // stay frozen without this.
        Time.timeScale = 1;
        ads.ShowBanner();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && CheckPause)
        {
            OnClickPause();
        }
        if (GameComplete == true)
        {
            // Cleared before the call so the completion panel is not rebuilt, and another ad
            // shown, on later frames.
            GameComplete = false;
            OnClickComplete();
        }
        if (Gameover == true)
        {
            GamePlay.SetActive(false);
            OnGameOver();
        }
       Showcore.text = string.Empty + PlayerPrefs.GetInt("Score", 0);
    }

    public void OnClickPause()
    {
        Time.timeScale = 0;
        GamePlay.SetActive(false);
        car.SetActive(false);
        PausePanel.SetActive(true);
        CompletePanel.SetActive(false);
        OverPanel.SetActive(false);
        // Stops Escape from pausing again while the pause panel is open; OnClickResume turns it
        // back on.
        CheckPause = false;
        ads.ShowInterstitial();
    }

    public void OnClickResume()
    {
        Time.timeScale = 1;
        car.SetActive(true);
        GamePlay.SetActive(true);
        PausePanel.SetActive(false);
        CompletePanel.SetActive(false);
        OverPanel.SetActive(false);
        CheckPause = true;
    }

    public void OnClickRestart()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void OnClickHome()
    {
        Time.timeScale = 1;
        Application.LoadLevel("Main Menu");
    }

    public void OnClickLevels()
    {
        Time.timeScale = 1;
        Application.LoadLevel("World1");
    }

    public void OnNextClick()
    {
        Time.timeScale = 1;
        string lvl = PlayerPrefs.GetString("PlayLevel", currentLevel.Replace("Level", ""));
        // PlayLevel holds "W.L" such as "1.2" (else this scene's own); the next is 1.3, which loads
        // "Level1.3", and after a world's last level comes the next world's first.
        string[] wl = lvl.Split('.');
        // int.Parse throws unless both parts of the value are numbers in the "W.L" form.
        int world = int.Parse(wl[0]), level = int.Parse(wl[1]) + 1;
        if (level > LockLevel.levels) { world++; level = 1; }
        string StrGo = world + "." + level;
        PlayerPrefs.SetString("PlayLevel", StrGo);
        print(PlayerPrefs.GetString("PlayLevel"));
        Application.LoadLevel("Level" + StrGo);
    }
    public void bestscore()
    {
        int s = PlayerPrefs.GetInt("Score", 0);
        int bs = PlayerPrefs.GetInt("BestScore",0);
        // For example, Score 40 and BestScore 35 store 40 as the new best; equal values rewrite
        // the same number.
        if(s>=bs)
        {
            bs = PlayerPrefs.GetInt("Score", 0);
            PlayerPrefs.SetInt("BestScore", bs);
            print("Best");
        }
   }

    //Game Over section
    public void OnGameOver()
    {
        bestscore();
        // Cleared so that Update, which polls this flag every frame, runs this method only once.
        Gameover = false;
        StartCoroutine(offmaincar());
        GamePlay.SetActive(false);
        PausePanel.SetActive(false);
        CompletePanel.SetActive(false);
        OverPanel.SetActive(true);
        CheckPause = false;
        CheckTime = false;
        showgoscore.text = string.Empty + PlayerPrefs.GetInt("Score", 0);
        showbestscore.text = string.Empty + PlayerPrefs.GetInt("BestScore", 0);
        car.SetActive(false);
        Time.timeScale = 0;
        ads.ShowInterstitial();
    }

    // Level Completed Section
    public void OnClickComplete()
    {
        GameComplete = false;
        Time.timeScale = 0;
        GamePlay.SetActive(false);
        PausePanel.SetActive(false);
        CompletePanel.SetActive(true);
        OverPanel.SetActive(false);
        CheckPause = false;
        CheckTime = false;
        UnlockLevels();
        ads.ShowInterstitial();
    }

    public void UnlockLevels()
    {
        for (int World = 0; World < LockLevel.worlds; World++)
        {
            // Levels run from 1 to one below LockLevel.levels, so only a level with a successor in
            // its world writes a key. For example, "Level1.2" matches at World 0, Level 2 and sets
            // "Level1:3" to 1; the key uses a colon where scene names use a dot.
            for (int Level = 1; Level < LockLevel.levels; Level++)
            {
                if (currentLevel == "Level"+(World+1).ToString()+"."+Level.ToString())
                {
                    worldIndex = World + 1;
                    levelIndex = Level + 1;
                    PlayerPrefs.SetInt("Level" + worldIndex.ToString() + ":" + levelIndex.ToString(), 1);
                }
            }
        }
    }

    public IEnumerator offmaincar()
    {
        // WaitForSeconds counts scaled time, so the half second only passes while Time.timeScale
        // is above zero.
        yield return new WaitForSeconds(0.5f);
        car.SetActive(false);
    }

}
