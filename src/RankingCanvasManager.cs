/*
 * Shows the latest server ranking as a scrolling text list. Start formats each entry into AllText
 * by language and starts RankingProcess, which builds overlapping text packs over several frames
 * while Update shows a progress percentage. After that, Update turns the scrollbar position into a
 * line index and swaps in the pack that covers it. The file also holds handlers for the language
 * toggle and for resetting the saved name and GUID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class RankingCanvasManager : MonoBehaviour
{
	public Text RankingText;
		
	public Scrollbar scrollBar;

	public int currentPackKey = 0;

	private Dictionary<int, string> AllText = new Dictionary<int, string>();
		
	private Dictionary<int , string> Packs = new Dictionary<int , string>();
	
	private int offset = 15;
	
	public bool Initialized = false;

	public int line = 0;
	
	public int adjustmentCount = 0;

	public int adjustmentPercent = 0;

	private Toggle toggleLanguage;

	public bool firstSeScrollPos = false;
	
	void Start ()
	{
		RankingText = transform.FindDeep("RankingText").GetComponent<Text>();
		scrollBar = transform.FindDeep("Scrollbar").GetComponent<Scrollbar>();

		// With no ranking data, a fixed message is shown and the canvas is marked ready without
		// building any packs.
		if(SingletonMonoBehaviour<ConnectManager2>.Ins.LatestRanking.Count() > 0){
			var cr = new Dictionary<int, Ranking>(SingletonMonoBehaviour<ConnectManager2>.Ins.LatestRanking);

			foreach (var _ranking in cr) {
				string str = string.Empty;
				if(SingletonMonoBehaviour<Root>.Ins.Language == SystemLanguage.Japanese){
					str = _ranking.Key.ToString("0")+"位\t"+_ranking.Value.Score.ToString("0.00")+"秒\t"+_ranking.Value.Name;
				} else {
					str = "Rank"+_ranking.Key.ToString("0")+"\t"+_ranking.Value.Score.ToString("0.00")+"sec\t"+_ranking.Value.Name;
				}						
				AllText[line] = str;
				line++;
			}	
			StartCoroutine(RankingProcess());
		} else {		
			if(SingletonMonoBehaviour<Root>.Ins.Language == SystemLanguage.Japanese){
				RankingText.text = "取得できませんでした。";
			} else {
				RankingText.text = "Could not get data.";
			}
						
			float width = RankingText.rectTransform.sizeDelta.x;
			float preferredheight = RankingText.preferredHeight;
			RankingText.rectTransform.sizeDelta = new Vector2(width,preferredheight);		
			scrollBar.value = 1;
						
			Initialized = true;
		}
	}

	public IEnumerator RankingProcess ()
	{
		var PackKeys = new List<int>();
		for (int i=0; i<=line; i+=offset) {
			Packs[i+offset*2] = string.Empty;
			PackKeys.Add(i+offset*2);
		}

		// Every pack gets one line per entry, blank outside its window. This gives all packs the
		// same height, so a line keeps its vertical place when packs swap.
		for (int i=0; i<line; i++) {
			adjustmentCount++;
			adjustmentPercent = (int)(((float)adjustmentCount / line) * 100);
			// Yields once every 20 entries to spread the work over frames, while adjustmentPercent
			// feeds the progress text.
			if(i%20 == 0){
				yield return 0;
			}		
			
			foreach (int key in PackKeys) {								
				if(key - offset*2 <= i && key + offset > i){
					Packs[key] += AllText[i] + "\n";
				} else {
					Packs[key] += "\n";
				}
			}
		}
		
		RankingText.text = Packs.First().Value;		
		currentPackKey = Packs.First().Key;
		
		// Sizing the rect to the text's preferred height makes the scroll range cover every line,
		// and a scrollbar value of 1 is the top.
		float width = RankingText.rectTransform.sizeDelta.x;
		float preferredheight = RankingText.preferredHeight;
		RankingText.rectTransform.sizeDelta = new Vector2(width,preferredheight);		
		scrollBar.value = 1;
		
		Initialized = true;
		
		yield return 0;
	}
	
	void Update ()
	{
		if(!Initialized){
			// The progress text is shown in Japanese only.
			RankingText.text = "調整中 "+ adjustmentPercent.ToString()+"%";
			return;
		}		

		if(!firstSeScrollPos){
			scrollBar.value = 1;
			firstSeScrollPos = true;
		}

		var firstPos = AllText.Count * (1.0f - scrollBar.value);
		
		// A new pack is chosen once firstPos moves past the current key or drops more than 15
		// lines below it.
		if(firstPos > currentPackKey){
			setTextPack((int)firstPos);
		} else if(firstPos < currentPackKey - offset){
			setTextPack((int)firstPos);
		}
	}
	
	public void setTextPack(int curLine){
		// The lowest pack key is offset*2, and that pack holds the lines above it.
		curLine = Mathf.Max(curLine, offset*2);
		foreach(KeyValuePair<int, string> _pair in Packs){
			// Keys step by 15, so at most one key falls in this 15-wide range. For example,
			// curLine 40 selects key 45. If no key matches, the text stays as it is.
			if(_pair.Key >= curLine && _pair.Key < curLine + offset){
				RankingText.text = _pair.Value;
				currentPackKey = _pair.Key;
			}
		}
	}
	
	/// <summary>
	/// En is true for English and false for Japanese.
	/// </summary>
	public void SetLanguage (bool En)
	{	
		if (!SingletonMonoBehaviour<Root>.Ins) {
			return;
		}
		
		if (En) {
			SingletonMonoBehaviour<Root>.Ins.Language = SystemLanguage.English;
		} else {
			SingletonMonoBehaviour<Root>.Ins.Language = SystemLanguage.Japanese;
		}
	}
	
	public void GuidClear(){		
		// The name and the Guid come from two separate MakeGUID.Make calls, and the name has its
		// dashes removed.
		DataManager.saveData.MyName = MakeGUID.Make().guid.Replace("-","");
		DataManager.saveData.Guid = MakeGUID.Make().guid;
		DataManager.Save();

		string Message = "New GUID : "+DataManager.saveData.Guid;
		
		SingletonMonoBehaviour<MessageManager>.Ins.SendMessage(Message,"", true);
	}
}
