/*
 * Moves this object along positive z each frame and scores while the bike is close. A hit from the
 * bike or a deathFish stops it for five seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AITtraficSpecial : MonoBehaviour
{
    public bool bol;
    public GameObject bike;
   /// <summary>
   /// This score belongs to each instance, unlike AITrafic's shared total.
   /// </summary>
   public int score;
    public void Start()
    {
        bike = GameObject.FindGameObjectWithTag("bike");
        bol = false;

    }
    public void Update()
    {
        if (!bol)
            transform.Translate(0, 0, 0.1f);
        if (bike != null)
            if (gameObject.tag == "car")
                if (Vector3.Distance(bike.transform.position, transform.position) < 3)
                {
                    // The scoring window is wider than in AITrafic: the bike must be within 3
                    // units, with its z between the car's z and two units ahead.
                    if (bike.transform.position.z >= transform.position.z)
                        if (bike.transform.position.z <= transform.position.z + 2)
                        {
                            score = score + 1;
                            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) + 1);
                            PlayerPrefs.Save();
                        }
                    print("Special : " + score);
                }
    }
  /// <summary>
  /// Unity runs a collision handler that returns IEnumerator as a coroutine, so it can wait. If the
  /// car is hit again during the wait, the earlier coroutine's end clears bol first.
  /// </summary>
  public IEnumerator OnCollisionEnter(Collision theCollision)
    {
        if ((theCollision.gameObject.tag == "bike") || (theCollision.gameObject.tag == "deathFish"))
        {
            bol = true;
            yield return new WaitForSeconds(5);
            bol = false;

        }
    }
}
