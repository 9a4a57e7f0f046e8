using UnityEngine;

public class LockLevel : MonoBehaviour
{
    public static int worlds = 1;
    public static int levels = 9;

    // The level select's button, given a level as "W.L". Level 1 of a world is always open; any
    // other once GameMenu.UnlockLevels has set "LevelW:L" to 1.
    public void OnClickLevel(string level)
    {
        string[] wl = level.Split('.');
        if (wl[1] == "1" || PlayerPrefs.GetInt("Level" + wl[0] + ":" + wl[1], 0) == 1)
        {
            // GameMenu.OnNextClick reads PlayLevel to find the next level.
            PlayerPrefs.SetString("PlayLevel", level);
            PlayerPrefs.Save();
            Application.LoadLevel("Level" + level);
        }
    }
}
