/*
 * Announces rank milestones during play. SetRanking copies rank-to-score pairs from the latest
 * ranking, and InitializeRunTime keeps the leading ranks whose score is above the current score.
 * Every half second Update finds the rank just passed, queues it, and drops that rank and every
 * higher-numbered rank. showRank flips a banner in, holds it, then flips it out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class RankingManager : MonoBehaviour
{
	public float elapsed = 0;
	public float interval = 0.5f;
	
	public Dictionary<int, float> RankingData = new Dictionary<int, float>();

	public Dictionary<int, float> RankingRunTime= new Dictionary<int, float>();

	public Queue<string> ShowRankingQueue = new Queue<string>();

	public bool Showing = false;

	public Text rankText;
	
	public Image rankTextBgImage;
		
	public void Awake ()
	{	
		rankText = transform.FindDeep("RankText").GetComponent<Text>();
		rankTextBgImage = transform.FindDeep("RankTextBgImage").GetComponent<Image>();

		// The banner starts turned 90 degrees about X, which is edge-on and so unseen.
		rankTextBgImage.transform.Rotate(90,0,0);

		SetRanking(SingletonMonoBehaviour<ConnectManager2>.Ins.LatestRanking);	
	}
	
	public void SetRanking(Dictionary<int, Ranking> latestRanking){
		if(latestRanking.Count == 0){
			return;
		}
		var nbase = new Dictionary<int , float>();
		
		foreach (var _r in latestRanking) {
			nbase[_r.Key] = _r.Value.Score;
		}
		
		RankingData = new Dictionary<int, float>(nbase);
		
		if(SingletonMonoBehaviour<MainSceneManager>.Ins != null){
			InitializeRunTime(SingletonMonoBehaviour<MainSceneManager>.Ins.Score);
		} else {
			InitializeRunTime();
		}		
	}
	
	public void InitializeRunTime(float now = 0){		
		RankingRunTime = new Dictionary<int, float>();

		foreach (var _pair in RankingData) {
			// Copying stops at the first entry at or below now, so entries after it are skipped
			// whatever their score.
			if(_pair.Value > now){	
				RankingRunTime[_pair.Key] = _pair.Value;
			} else { 
				break;	
			}
		}		
	}

	void Update ()
	{
		elapsed += Time.deltaTime;

		if(interval < elapsed){
			elapsed = 0;
			
			if(RankingRunTime.Count < 1){
				return;
			}
			
			var score = SingletonMonoBehaviour<MainSceneManager>.Ins != null ? SingletonMonoBehaviour<MainSceneManager>.Ins.Score : 0;
				
			bool IsPushed = false;
			
			foreach (var _rank in RankingRunTime) {
				if(_rank.Value < score){
					IsPushed = true;
				}
			}

			var nearTime = 0.0f;
			var nearRank = -1;
			
			if(IsPushed){
				// Among the passed ranks, the one with the highest score below the current score
				// is chosen. Example: remaining 3:50, 4:40 and 5:30 with a score of 45 queue rank
				// 4, remove ranks 4 and 5, and keep rank 3.
				foreach (var _rank in RankingRunTime) {
					if(_rank.Value < score){
						if(_rank.Value > nearTime){
							nearTime = _rank.Value;
							nearRank = _rank.Key;							
						}						
					}					
				}
			}
			
			if(nearRank != -1){
				ShowRankingQueue.Enqueue(nearRank.ToString());
				var di = new List<int>();
				foreach (var _rank in RankingRunTime) {
					if(_rank.Key >= nearRank){
						di.Add(_rank.Key);
					}
				}
				foreach (var _d in di) {
					RankingRunTime.Remove(_d);
				}
			}
		}
		
		if(!Showing && ShowRankingQueue.Count > 0){
			// Only the newest queued rank is shown, and older ones are dropped.
			while(ShowRankingQueue.Count > 1){
				ShowRankingQueue.Dequeue();
			}
			
			StartCoroutine(showRank(ShowRankingQueue.Dequeue()));
		}
	}
		
	IEnumerator showRank (string ranking){
				
		Showing = true;

		rankText.text = ranking;
		
		// f grows by 5 per second, so each flip takes about 0.2 seconds.
		for (float f = 0.0f; f < 1.0f; f+= Time.deltaTime * 5) {
			yield return 0;
			rankTextBgImage.transform.SetEulerAnglesX(90 - f*90);
		}
		
		rankTextBgImage.transform.SetEulerAnglesX(0);
		
		// The banner holds for up to two seconds and ends early when a new rank is queued.
		for (int i = 0; i < 20; i++) {
			if(ShowRankingQueue.Count != 0){
				break;
			}
			yield return new WaitForSeconds(0.1f);	
		}

		for (float f = 0.0f; f < 1.0f; f+= Time.deltaTime * 5) {
			yield return 0;
			rankTextBgImage.transform.SetEulerAnglesX(f*90);
		}
		
		rankTextBgImage.transform.SetEulerAnglesX(90);
					
		Showing = false;
	}
}
