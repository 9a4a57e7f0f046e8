/*
 * Moves this traffic object along negative z each frame unless it is stopped or the game is
 * paused, and scores when the bike passes close by. The score count is static, so every instance
 * adds to one shared total.
 */
using UnityEngine;

[System.Serializable]
public class AITrafic : MonoBehaviour
{
   
    public bool bol;
    public GameObject bike;
        [System.NonSerialized]
    public static int score;
    public void Start()
    {
        bike = GameObject.FindGameObjectWithTag("bike");
        bol = false;
    }
    public void Update()
    {
        // Time.timeScale of zero means the game is paused, so the car stays still.
        if (!bol)
            if (Time.timeScale != 0)
                transform.Translate(0, 0, -0.1f);
        if (bike != null)
            if (gameObject.tag == "car")
                if (Vector3.Distance(bike.transform.position, transform.position) < 5)
                {
                    // The bike scores while its z lies between the car's z and one unit ahead, on
                    // every frame it stays there. For example, a car at z 40 scores for each frame
                    // the bike is between 40 and 41.
                    if (bike.transform.position.z >= transform.position.z)
                        if (bike.transform.position.z <= transform.position.z + 1)
                        {
                            score = score + 1;
                            // One point is added to the stored Score on every scoring frame.
                            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) + 1);
                            PlayerPrefs.Save();

                        }
                    print(string.Empty + score);
                }

    }
}
