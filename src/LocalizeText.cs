using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows JpStr or EnStr for the current language and checks again on the interval, so a language
/// change is picked up without a reload.
/// </summary>
public class LocalizeText : MonoBehaviour
{
	public string EnStr = "English";
	public string JpStr = "Japanese";
	
	public int JpSize = 0;
	
	private IntervalSystem lis = new IntervalSystem(7.5f,8.0f);
	
	public Text myText;
	
	void Awake ()
	{	
		myText = GetComponent<Text>();
		Do();
	}
	
	void Do(){
		if(SingletonMonoBehaviour<Root>.Ins.Language == SystemLanguage.Japanese){
			myText.text = JpStr;
			// A JpSize of 0 keeps the font size set in the editor.
			if(JpSize != 0){
				myText.fontSize = JpSize;
			}
		} else {
			// The English branch never resets fontSize, so after a JpSize change the Japanese size
			// stays.
			myText.text = EnStr;
		}
	}

	void Update ()
	{
		if(lis.Increment(Time.deltaTime)){
			Do();
		}
	}
}
