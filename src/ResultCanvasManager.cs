/*
 * Fills the result screen by writing the run's score into five text fields and working out a rank
 * against the latest ranking. If the score was already sent this run, it shows a notice. Otherwise
 * it queues a score submission to the server and marks the score as sent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ResultCanvasManager : MonoBehaviour
{		
	public Text ScoreText;
	
	public Text RankText;

	public Text InfoText;

	void Awake ()
	{		
		// Without a MainSceneManager every field stays unset.
		if (!SingletonMonoBehaviour<MainSceneManager>.Ins) {
			return;
		}
				
		InfoText = transform.FindDeep("InfoText").GetComponent<Text>();
		
		ScoreText = transform.FindDeep("ScoreText").GetComponent<Text>();			
		ScoreText.text = SingletonMonoBehaviour<MainSceneManager>.Ins.Score.ToString("0.00") + " sec";
			transform.FindDeep("ScoreTextA").GetComponent<Text>().text = ScoreText.text;
			transform.FindDeep("ScoreTextB").GetComponent<Text>().text = ScoreText.text;
			transform.FindDeep("ScoreTextC").GetComponent<Text>().text = ScoreText.text;
			transform.FindDeep("ScoreTextD").GetComponent<Text>().text = ScoreText.text;
		RankText = transform.FindDeep("RankText").GetComponent<Text>();
		RankText.text = getRanking(SingletonMonoBehaviour<MainSceneManager>.Ins.Score);
		
		// A score already sent only gets the notice that the shown rank may differ from the real
		// one.
		if (SingletonMonoBehaviour<MainSceneManager>.Ins.ScoreSended) {
			string jpMessage = "ランキングデータ更新のタイミングによって実際の順位と表示される順位が異なる場合があります。";
			string enMessage = "Might be different order that is displayed with the actual ranking by the timing of the ranking data update.";
			SingletonMonoBehaviour<MessageManager>.Ins.SendMessage(jpMessage, enMessage, true);
			return;
		}
		
		if(SingletonMonoBehaviour<ConnectManager2>.Ins.ServerAdress != null && SingletonMonoBehaviour<ConnectManager2>.Ins.ServerAdress != string.Empty){
			string url = SingletonMonoBehaviour<ConnectManager2>.Ins.ServerAdress  
				+ SingletonMonoBehaviour<HttpQuery>.Ins.sendScore(DataManager.saveData.MyName ,SingletonMonoBehaviour<MainSceneManager>.Ins.Score.ToString("0.00"));
			
			// ScoreSended is set only when the request was queued, so a later Awake can try again
			// after a failure.
			if(SingletonMonoBehaviour<ConnectManager2>.Ins.SetAddQueue(url)){	
				string jpMessage = "送信しました。しばらくお待ち下さい。";
				string enMessage = "Has been sent. Please wait.";
				SingletonMonoBehaviour<MessageManager>.Ins.SendMessage(jpMessage, enMessage, false);
				SingletonMonoBehaviour<MainSceneManager>.Ins.ScoreSended = true;
			}
		}		
	}

	public string getRanking (float score)
	{
		var dic = new Dictionary<int, Ranking>(SingletonMonoBehaviour<ConnectManager2>.Ins.LatestRanking);
		if (dic.Count > 0) {
			// 100000 means no rank was found yet. The result is the smallest rank whose score the
			// player meets or beats, or else one past the last rank iterated. Example with 1:60,
			// 2:50, 3:40: a score of 45 gives rank 3, and a score of 30 gives rank 4.
			int resultRank = 100000;
			
			int lastRank = 0;
			
			foreach (var _ranking in dic) {
				lastRank = _ranking.Key;				
				if (_ranking.Key < resultRank && score >= _ranking.Value.Score) {
					resultRank = _ranking.Key;
				}
			}
			
			if (resultRank == 100000) {
				resultRank = lastRank + 1;
			}
						
			if(SingletonMonoBehaviour<Root>.Ins.Language == SystemLanguage.Japanese){
				return resultRank.ToString() + " 位";
			} else {
				return "Rank " + resultRank.ToString();
			}					
			
		} else {
			// An empty ranking returns this fixed text.
			return "Net work error";
		}
	}

	void Update ()
	{		
	}
}
