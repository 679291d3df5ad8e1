using UnityEngine;
using System;

/// <summary>
/// The query strings that are appended to the server address; each carries the player's Guid.
/// </summary>
public class HttpQuery : SingletonMonoBehaviour<HttpQuery>
{
	public string getRanking(){
		return "ranking?guid=" + Uri.EscapeDataString(DataManager.saveData.Guid);
	}

	public string sendScore(string name, string score){
		return "score?guid=" + Uri.EscapeDataString(DataManager.saveData.Guid) + "&name=" + Uri.EscapeDataString(name) + "&score=" + Uri.EscapeDataString(score);
	}

	public string registerName(string name){
		return "name?guid=" + Uri.EscapeDataString(DataManager.saveData.Guid) + "&name=" + Uri.EscapeDataString(name);
	}
}
