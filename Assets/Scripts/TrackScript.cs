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
		// When the bike is more than 176.7549 past this section, it jumps 2550 ahead.
		if (transform.position.z + 176.7549f < bike.position.z) {
			float z = transform.position.z;
			z = z + 2550;
			Vector3 p = transform.position;
			p.z = z;
			transform.position = p;
		}
	}
}
