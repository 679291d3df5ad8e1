using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message in the player's language; one that does not stay clears itself after a few seconds.
/// </summary>
public class MessageManager : SingletonMonoBehaviour<MessageManager>
{
	public Text MessageText;

	private float remain = 0;

	public void SendMessage(string jp, string en, bool stay){
		if(SingletonMonoBehaviour<Root>.Ins.Language != SystemLanguage.Japanese && en != string.Empty){
			MessageText.text = en;
		} else {
			MessageText.text = jp;
		}
		remain = stay ? 0 : 3.0f;
	}

	void Update ()
	{
		if(remain > 0){
			remain -= Time.deltaTime;
			if(remain <= 0){
				MessageText.text = string.Empty;
			}
		}
	}
}
