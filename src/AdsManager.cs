/*
 * Picks at most one interstitial ad network per showIS call by weighted chance. Awake fills a
 * percentage table from the platform and from Root's language, so Root must already hold its
 * language when Awake runs. showIS then draws one number from 0 to 100 and reads the table as
 * stacked bands. showGF loads the GameFeat wall on Android only.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AdsManager : SingletonMonoBehaviour<AdsManager>
{	
	public bool PrOnOff= false;
	public string Nend = "Nend";
	public string GameFeat = "GameFeat";
	public string Admob = "Admob";
	
	/// <summary>
	/// Each value is the width of one band, and the sum of the values is the chance that showIS
	/// shows anything at all.
	/// </summary>
	public Dictionary<string , int> ISrate = new Dictionary<string, int>();
		
	void Awake ()
	{
		PrOnOff = false;

		ISrate[Nend] = 0;
		ISrate[GameFeat] = 0;
		ISrate[Admob] = 0;

		// On platforms other than Android and iPhone every rate stays at zero, so showIS never
		// shows an ad there.
		if(Application.platform == RuntimePlatform.Android){
			if(SingletonMonoBehaviour<Root>.Ins.Language == SystemLanguage.Japanese){
				PrOnOff = true;
				ISrate[Nend] = 20;
				ISrate[GameFeat] = 20;
				ISrate[Admob] = 0;
			} else {
				PrOnOff = true;
				ISrate[Nend] = 2;
				ISrate[GameFeat] = 2;
				ISrate[Admob] = 45;
			}
		} else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			PrOnOff = false;
			ISrate[Nend] = 15;
			ISrate[GameFeat] = 0;
			ISrate[Admob] =0;
		}
	}

	public void showIS(){
		
		// Example with the non-Japanese Android rates 2, 2 and 45: rand below 2 picks Nend, 2 to 4
		// picks GameFeat, 4 to 49 picks Admob, and 49 or more shows nothing. The != 0 checks keep
		// a zero-width band from ever being picked.
		float rand = UnityEngine.Random.value * 100;
		
		if(ISrate[Nend] > rand && ISrate[Nend] != 0){
			if(Application.platform == RuntimePlatform.Android){
				NendAdInterstitial.Instance.Show();
			}
			
		} else if((ISrate[Nend] + ISrate[GameFeat]) > rand && ISrate[GameFeat] != 0){
			
			if (Application.platform == RuntimePlatform.Android) {
				gameObject.GetComponent<GameFeatObserverA>().loadPoupGF();
			}
		} else if((ISrate[Nend] + ISrate[GameFeat] + ISrate[Admob]) > rand && ISrate[Admob] != 0){
			gameObject.GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
		}			
	}

	public void showGForAP(){
	}
	
	public void showGF(){
		if (Application.platform == RuntimePlatform.Android) {
			gameObject.GetComponent<GameFeatObserverA>().loadGF();
		}
	}
	
	public void showAP(){
	}
}
