// Stand-in for the ad service's script, which is not rebuilt: each call prints the ad it would show.
using UnityEngine;

public class ShowAds : MonoBehaviour
{
	public void ShowBanner () { print ("Ad: banner"); }
	public void ShowInterstitial () { print ("Ad: interstitial"); }
}
