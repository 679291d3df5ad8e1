// The host's part, played as Unity would: builds the scene and the prefabs with blank art, runs the frames,
// takes the player's taps as typed commands, one a line, and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Example
{
	/// <summary>
	/// Built by Build and kept through every round load, so the singletons on it and the canvas
	/// under it survive.
	/// </summary>
	static GameObject Kept;

	/// <summary>
	/// args[0] is the server address; flags follow in pairs and must be set before Build, where
	/// Root's Awake copies the language. Enum.Parse throws on an unknown name.
	/// </summary>
	public static void Main (string[] args)
	{
		for(int i = 1; i + 1 < args.Length; i += 2){
			if(args[i] == "--platform"){
				Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
			} else if(args[i] == "--language"){
				Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[i + 1]);
			}
		}
		Build(args[0]);
		// Six frames let every Start run, ConnectManager2's first ranking request included.
		Console.WriteLine(Do("wait 0.1"));
		string line;
		while((line = Console.ReadLine()) != null){
			Console.WriteLine(Do(line));
		}
	}

	// A path such as "Canvas/MainCanvas" puts the object into Resources.
	static GameObject Make (string name, GameObject parent, params Type[] components)
	{
		// Only the last path part names the object, so "Canvas/MainCanvas" is loaded by its path
		// but named MainCanvas, as the screen header shows.
		var go = new GameObject(name.Split('/').Last());
		if(parent != null){
			go.transform.parent = parent.transform;
		} else if(name.Contains("/")){
			Engine.Asset(name, go);
		}
		// Components go on after the parent, so under a prefab parent no Awake runs until the
		// prefab is instantiated.
		foreach(var type in components){
			go.AddComponent(type);
		}
		return go;
	}

	static void Texts (GameObject parent, params string[] names)
	{
		foreach(var name in names){
			Make(name, parent, typeof(Text));
		}
	}

	// The object kept for the whole run, and the prefabs and materials in Resources.
	public static void Build (string server)
	{
		Engine.Clear();
		// Each script's Awake runs as it is added here.
		Kept = Make("Root", null, typeof(Root), typeof(CanvasManager), typeof(MessageManager), typeof(HttpQuery), typeof(GameFeatObserverA), typeof(GoogleMobileAdsDemoScript), typeof(AdsManager));
		Kept.GetComponent<MessageManager>().MessageText = Make("Message", Kept, typeof(Text)).GetComponent<Text>();
		// Its Start queues the first ranking request at the next frame, after this address is set.
		Kept.AddComponent<ConnectManager2>().ServerAdress = server;

		Make("Prefab/Cylinder", null, typeof(CylinderScript), typeof(SphereCollider), typeof(Renderer));
		foreach(var color in new[] { "Green", "Blue", "Yellow", "Red" }){
			Engine.Asset("Material/" + color, new Material { name = color });
		}
		// Each SetNextCanvas copies this prefab anew, public fields such as the hint's strings and
		// JpSize included.
		var main = Make("Canvas/MainCanvas", null, typeof(RankingManager));
		Texts(Make("RankTextBgImage", main, typeof(Image)), "RankText");
		var hint = Make("Hint", main, typeof(Text), typeof(LocalizeText)).GetComponent<LocalizeText>();
		hint.EnStr = "Hold the screen to crouch";
		hint.JpStr = "画面を押すとしゃがみます";
		hint.JpSize = 20;
		Texts(Make("Canvas/ResultCanvas", null, typeof(ResultCanvasManager)), "InfoText", "ScoreText", "ScoreTextA", "ScoreTextB", "ScoreTextC", "ScoreTextD", "RankText");
		var ranking = Make("Canvas/RankingCanvas", null, typeof(RankingCanvasManager));
		Texts(ranking, "RankingText");
		Make("Scrollbar", ranking, typeof(Scrollbar));
		Make("LanguageToggle", ranking, typeof(Toggle));
		Texts(Make("Canvas/NameCanvas", null, typeof(NameCanvasManager)), "Name", "InfoText", "InputText");
	}

	// The round's objects, built anew as Unity's level load would.
	static void LoadRound ()
	{
		// The open canvas hangs under Kept, so it stays.
		Engine.Clear(Kept);
		Make("MainSceneManager", null, typeof(AudioSource), typeof(MainSceneManager));
		Make("CylinderManager", null, typeof(CylinderManager)).transform.position = new Vector3(0, 1.6f, 20);
		var man = Make("Man", null, typeof(Animator), typeof(AudioSource), typeof(ManManager));
		Make("PooPosition", man, typeof(ParticleSystem));
		Make("baseMale", man, typeof(SkinnedMeshRenderer));
		// Radius 1 at height 1.6; Engine.Frame calls OnTriggerEnter when two spheres' centres come
		// within the sum of their radii.
		var head = Make("HeadPos", man, typeof(SphereCollider));
		head.transform.position = new Vector3(0, 1.6f, 0);
		head.GetComponent<SphereCollider>().radius = 1;
		man.GetComponent<ManManager>().Rag = Make("Rag", null);
		man.GetComponent<ManManager>().Rag.SetActive(false);
		Make("HitSound", null, typeof(AudioSource));
	}

	// One tap or wait, then the frames it takes (a tap 0.1 s), then the screen.
	public static string Do (string command)
	{
		var words = command.Split(new[] { ' ' }, 2);
		var arg = words.Length > 1 ? words[1] : string.Empty;
		var canvas = SingletonMonoBehaviour<CanvasManager>.Ins.CurrentCanvas;
		var ranking = canvas ? canvas.GetComponent<RankingCanvasManager>() : null;
		var naming = canvas ? canvas.GetComponent<NameCanvasManager>() : null;
		float seconds = 0.1f;
		// scroll, lang and guid need RankingCanvas and name needs NameCanvas; otherwise no frames
		// pass.
		if(!ranking && (words[0] == "scroll" || words[0] == "lang" || words[0] == "guid") || !naming && words[0] == "name"){
			return "The open canvas has no button for " + words[0] + ".";
		}
		Canvases next;
		switch(words[0]){
		case "start":
			LoadRound();
			SingletonMonoBehaviour<MainSceneManager>.Ins.Initialize();
			SingletonMonoBehaviour<MainSceneManager>.Ins.Started = true;
			break;
		case "hold":
		case "release":
			// A level, not an event: Input.GetMouseButton reads it every frame until release.
			Engine.Touch = words[0] == "hold";
			break;
		case "wait":
			seconds = float.Parse(arg);
			break;
		case "canvas":
			if(!Enum.TryParse(arg, out next)){
				return "There is no canvas " + arg + ".";
			}
			SingletonMonoBehaviour<CanvasManager>.Ins.SetNextCanvas(next);
			break;
		case "scroll":
			ranking.scrollBar.value = float.Parse(arg);
			break;
		case "lang":
			// Any argument but "en" picks Japanese.
			ranking.SetLanguage(arg == "en");
			break;
		case "guid":
			ranking.GuidClear();
			break;
		case "name":
			naming.InputText.text = arg;
			naming.SendName();
			break;
		case "ads":
			SingletonMonoBehaviour<AdsManager>.Ins.showIS();
			break;
		case "wall":
			SingletonMonoBehaviour<AdsManager>.Ins.showGF();
			break;
		default:
			return "Unknown command: " + command;
		}
		// Frames are 1/60 s and the count is rounded: wait 0.1 runs 6, wait 0.01 runs 1, and wait
		// 0 runs none but still prints.
		for(int i = 0; i < Math.Round(seconds * 60); i++){
			Engine.Frame(1 / 60f);
		}
		return Screen();
	}

	/// <summary>
	/// Canvas name, each Text under it with blank lines dropped and the rest joined by " | ", the
	/// message, the round's state, then the log.
	/// </summary>
	static string Screen ()
	{
		var lines = new List<string>();
		var canvas = SingletonMonoBehaviour<CanvasManager>.Ins.CurrentCanvas;
		if(canvas){
			lines.Add("== " + canvas.name);
			foreach(var text in canvas.transform.GetComponentsInChildren<Text>()){
				// A text "Rank1\n\nRank2" prints as "RankText: Rank1 | Rank2".
				lines.Add(text.name + ": " + string.Join(" | ", text.text.Split('\n').Where(l => l.Trim() != string.Empty)));
			}
		}
		lines.Add("Message: " + SingletonMonoBehaviour<MessageManager>.Ins.MessageText.text);
		// No MainSceneManager exists before the first start, so this line is left out.
		var game = SingletonMonoBehaviour<MainSceneManager>.Ins;
		if(game){
			lines.Add(string.Format("Score {0:0.00}  Gas {1:0.0}  Crouching {2}  Dead {3}", game.Score, game.Gas, game.OnSit, game.Dead));
		}
		lines.AddRange(Engine.Log);
		// Each screen shows only the log of its own command.
		Engine.Log.Clear();
		return string.Join("\n", lines);
	}
}
