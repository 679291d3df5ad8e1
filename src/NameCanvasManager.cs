/*
 * Checks a typed player name, queues a name-registration request to the server, and posts a
 * bilingual message about the outcome. Update keeps the Name label equal to the saved name.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameCanvasManager : MonoBehaviour
{
	public Text Name;
	public Text Info;
	public Text InputText;
	
	public Text InfoText;

	void Awake ()
	{
		Name = transform.FindDeep("Name").GetComponent<Text>();
		// Info and InfoText both point at the same InfoText object.
		Info = transform.FindDeep("InfoText").GetComponent<Text>();
		
		InputText = transform.FindDeep("InputText").GetComponent<Text>();
		InfoText = transform.FindDeep("InfoText").GetComponent<Text>();
	}
	
	public void SendName(){
		
		string name = InputText.text;
		// This is a regex character class: any one of these punctuation characters anywhere in the
		// name rejects it.
		string pattern = @"[\\\^\.\$\*\?\|\(\)\[\]\{\}\+\-,:;_\&\#\'\""]";

		string jpMessage = string.Empty;
		string enMessage = string.Empty;
		
		// The checks run in order: empty, longer than 20 characters, special character, same as
		// the saved name. The first one that matches sets the message, so "a_b" is rejected for
		// its underscore.
		if(name == string.Empty){
			jpMessage = "名前が空です。";
			enMessage = "Name is empty.";
		} else if (name.Length > 20){
			jpMessage = "名前が長過ぎます";
			enMessage = "The name is too long.";
			
		} else if(System.Text.RegularExpressions.Regex.IsMatch(name, pattern)){
			jpMessage = "特殊文字が含まれた名前は登録できません。";
			enMessage = "That contains the special character name can not be registered.";
		} else if(name == DataManager.saveData.MyName){
			jpMessage = "同じ名前です。";
			enMessage = "This is the same name.";
		}else{
			string url =SingletonMonoBehaviour<ConnectManager2>.Ins.ServerAdress+SingletonMonoBehaviour<HttpQuery>.Ins.registerName(name);
								
			// If SetAddQueue returns false, both messages stay empty and SendMessage is still
			// called with them.
			if(SingletonMonoBehaviour<ConnectManager2>.Ins.SetAddQueue(url)){
				jpMessage = "送信しました。しばらくお待ち下さい。";
				enMessage = "Has been sent. Please wait.";
			}				
		}
		SingletonMonoBehaviour<MessageManager>.Ins.SendMessage(jpMessage, enMessage, true);
	}

	void Update ()
	{
		if(DataManager.saveData.MyName != Name.text){
			Name.text = DataManager.saveData.MyName;
		}
	}
}
