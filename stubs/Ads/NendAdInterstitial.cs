// Stand-in of Nend's interstitial ad SDK: it only logs that the ad was shown.
using UnityEngine;

public class NendAdInterstitial
{
	public static NendAdInterstitial Instance = new NendAdInterstitial();

	public void Show ()
	{
		Debug.Log("Nend interstitial shown");
	}
}
