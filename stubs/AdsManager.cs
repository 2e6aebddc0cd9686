// Stand-in for the ad service: it logs what the game asks for and shows no ad.
using UnityEngine;

public class AdsManager
{
	public static AdsManager Instance { get; } = new AdsManager ();
	public void HideBanner () => Debug.Log ("Ad: banner hidden");
	public void ShowInterstitial () => Debug.Log ("Ad: interstitial asked for");
}
