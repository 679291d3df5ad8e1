using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sends queued requests to the ranking server one at a time; each reply is the ranking, one
/// "rank\tscore\tname" a line, and a name reply starts with "name\t" and the name registered.
/// </summary>
public class ConnectManager2 : SingletonMonoBehaviour<ConnectManager2>
{
	public string ServerAdress;

	public Dictionary<int, Ranking> LatestRanking = new Dictionary<int, Ranking>();

	private Queue<string> requestQueue = new Queue<string>();

	void Start ()
	{
		if(ServerAdress != null && ServerAdress != string.Empty){
			SetAddQueue(ServerAdress + SingletonMonoBehaviour<HttpQuery>.Ins.getRanking());
		}
		StartCoroutine(SendProcess());
	}

	public bool SetAddQueue(string url){
		if(requestQueue.Contains(url)){
			return false;
		}
		requestQueue.Enqueue(url);
		return true;
	}

	private IEnumerator SendProcess ()
	{
		while(true){
			if(requestQueue.Count > 0){
				WWW www = new WWW(requestQueue.Peek());
				yield return www;
				requestQueue.Dequeue();
				if(www.error == null){
					ReadReply(www.text);
				}
			}
			yield return 0;
		}
	}

	private void ReadReply(string text){
		var ranking = new Dictionary<int, Ranking>();
		foreach (var line in text.Split('\n')) {
			var values = line.Split('\t');
			if(values[0] == "name"){
				DataManager.saveData.MyName = values[1];
				DataManager.Save();
			} else if(values.Length == 3){
				ranking[int.Parse(values[0])] = new Ranking { Score = float.Parse(values[1]), Name = values[2] };
			}
		}
		LatestRanking = ranking;
	}
}
