/*
 * Moves this track segment 2550 units ahead once the bike is more than 176.7549 units past it.
 */
using UnityEngine;

[System.Serializable]
public class TrackScript : MonoBehaviour
{
	public Transform bike;

	public void Start ()
	{
	}

	public void Update ()
	{
		if (transform.position.z + 176.7549f < bike.position.z) {
			Vector3 p = transform.position;
			p.z = p.z + 2550;
			transform.position = p;
		}
	}
}
