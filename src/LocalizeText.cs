/*
 * Sets this object's Text to the English or Japanese string by Root's language. It applies the
 * text at Awake and again each time the interval system fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeText : MonoBehaviour
{
	public string EnStr = "English";
	public string JpStr = "Japanese";
	
	public int JpSize = 0;

	private int enSize;
	
	/// <summary>
	/// Because Do is re-run periodically, a language change appears after a short delay without
	/// reloading the text.
	/// </summary>
	private IntervalSystem lis = new IntervalSystem(7.5f,8.0f);
	
	public Text myText;
	
	void Awake ()
	{	
		myText = GetComponent<Text>();
		enSize = myText.fontSize;
		Do();
	}
	
	void Do(){
		if(SingletonMonoBehaviour<Root>.Ins.Language == SystemLanguage.Japanese){
			myText.text = JpStr;
			// A JpSize of zero keeps whatever size the text has.
			if(JpSize != 0){
				myText.fontSize = JpSize;
			}
		} else {
			// The English branch gives back the size the text had before any JpSize change.
			myText.text = EnStr;
			myText.fontSize = enSize;
		}
	}

	void Update ()
	{
		if(lis.Increment(Time.deltaTime)){
			Do();
		}
	}
}
