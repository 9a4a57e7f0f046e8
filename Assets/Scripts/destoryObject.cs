/*
 * Stores the value of repeatTrack.intD at spawn time.
 */
using UnityEngine;

[System.Serializable]
public class destoryObject : MonoBehaviour
{
	public int count;
	public void Start ()
	{
		count = repeatTrack.intD;
	}
	public void Update ()
	{
	}
	
}
