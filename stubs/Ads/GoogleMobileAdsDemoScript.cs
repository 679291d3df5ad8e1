// Stand-in of the Google Mobile Ads component: it only logs that the interstitial was shown.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void ShowInterstitial ()
	{
		Debug.Log("AdMob interstitial shown");
	}
}
