/*
 * xUnit tests drive the game as the host does, through Example.Build and Example.Do, then read the
 * printed screen or live objects found by type. Parallel runs are off because the engine state,
 * the save data and the singletons are static and shared. Each test's constructor starts a
 * RankingServer on a fresh loopback port, and Seed posts scores to it before Start builds the
 * scene, so the first ranking download already includes them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scene is the example's own; each test gets a ranking server of its own on a loopback port.
public class GameTests
{
	/// <summary>
	/// Static, so each per-test instance takes the next port, 18201 first.
	/// </summary>
	static int port = 18200;
	string server;

	public GameTests ()
	{
		// saveData is static and loaded once per process, so every test shares it.
		Application.persistentDataPath = Path.GetTempPath();
		server = "http://127.0.0.1:" + ++port + "/";
		new RankingServer(port);
	}

	/// <summary>
	/// Platform and language go in before Build, where Root's Awake copies the language; Touch is
	/// reset in case a test ended holding.
	/// </summary>
	void Start (RuntimePlatform platform = RuntimePlatform.LinuxPlayer, SystemLanguage language = SystemLanguage.English)
	{
		Application.platform = platform;
		Application.systemLanguage = language;
		Engine.Touch = false;
		Example.Build(server);
		Example.Do("wait 0.1");
	}

	void Seed (string name, float score)
	{
		// The name doubles as the GUID, so each seeded name is its own entry; the request blocks
		// until the reply.
		new WWW(server + "score?guid=" + name + "&name=" + name + "&score=" + score);
	}

	static T Find<T> () where T : Component
	{
		return (T)Object.FindObjectOfType(typeof(T));
	}

	[Fact]
	public void RoundEndsWhenACylinderHitsTheStandingMan ()
	{
		Start();
		var screen = Example.Do("start");
		// Stops at the first screen where Dead is set, so that screen holds the frames of the hit.
		for(int i = 0; i < 80 && !Find<MainSceneManager>().Dead; i++){
			screen = Example.Do("wait 0.1");
		}
		Assert.Contains("Message: DIED", screen);
		Assert.Contains("HitSound plays", screen);
		Assert.False(GameObject.Find("HeadPos").collider.enabled);
		Assert.True(GameObject.Find("Rag").activeSelf);
		Assert.False(GameObject.Find("baseMale").GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.Contains("== MainCanvas", Example.Do("wait 2.8"));
		Assert.Contains("== ResultCanvas", Example.Do("wait 0.3"));
		Assert.Equal(0.1f, Find<MainSceneManager>().audio.volume);
	}

	[Fact]
	public void CrouchingBuildsGasUntilThePooEndsTheRound ()
	{
		Start();
		Example.Do("start");
		// After the start command's 0.1 s, 2.1 s held in all (the hold's 0.1 s plus 2) gives Gas
		// between 8.3 and 8.5.
		Example.Do("hold");
		Example.Do("wait 2");
		Assert.True(Find<Animator>().GetBool("sit"));
		Assert.InRange(Find<MainSceneManager>().Gas, 8.3f, 8.5f);
		Assert.Contains("Man plays", Example.Do("wait 0.5"));
		Assert.True(Find<MainSceneManager>().Dead);
		Assert.True(Find<ParticleSystem>().enableEmission);
		Example.Do("wait 3");
		Assert.False(Find<ParticleSystem>().enableEmission);
	}

	[Fact]
	public void GasDrainsStandingAndCrouchingLetsCylindersPass ()
	{
		Start();
		Example.Do("start");
		var cylinders = Find<CylinderManager>();
		cylinders.enabled = false;
		Example.Do("hold");
		Example.Do("wait 1");
		Example.Do("release");
		Example.Do("wait 1");
		// 1.1 s held then 1.1 s standing leaves 3.2 to 3.4; 4 s more brings it to exactly 0, not
		// below.
		Assert.InRange(Find<MainSceneManager>().Gas, 3.2f, 3.4f);
		Example.Do("wait 4");
		Assert.Equal(0, Find<MainSceneManager>().Gas);
		cylinders.transform.position = new Vector3(0, 1.6f, 5);
		cylinders.enabled = true;
		// Moved to z 5 and re-enabled; holding after 1.6 s lets a cylinder pass behind the man
		// with him alive.
		Example.Do("wait 1.5");
		Example.Do("hold");
		Example.Do("wait 2");
		Assert.True(Find<CylinderScript>().transform.position.z < 0);
		Assert.False(Find<MainSceneManager>().Dead);
	}

	[Fact]
	public void RankPopupShowsTheBestPlacePassedOnce ()
	{
		Seed("Amy", 5);
		Seed("Bob", 0.4f);
		Seed("Cid", 0.3f);
		Start();
		Example.Do("start");
		// A second in, the score has passed the 0.3 and 0.4 entries: the popup shows 2, and only
		// rank 1 stays in RankingRunTime.
		Assert.Contains("RankText: 2", Example.Do("wait 1"));
		Assert.Equal(new[] { 1 }, Find<RankingManager>().RankingRunTime.Keys);
	}

	[Fact]
	public void ResultShowsTheScoreAndRankAndSendsTheScoreOnce ()
	{
		// Seeded at 0.01 so the player's round ranks first; holding 6 s ends the round and opens
		// ResultCanvas with the score, Rank 1 and the sent message.
		Seed("Bob", 0.01f);
		Start();
		Example.Do("start");
		Example.Do("hold");
		var screen = Example.Do("wait 6");
		Assert.Contains("ScoreTextD: " + Find<MainSceneManager>().Score.ToString("0.00") + " sec", screen);
		Assert.Contains("RankText: Rank 1", screen);
		Assert.Contains("Message: Has been sent. Please wait.", screen);
		Assert.Equal(DataManager.saveData.MyName, Find<ConnectManager2>().LatestRanking[1].Name);
		Assert.Contains("Message: Might be different", Example.Do("canvas ResultCanvas"));
	}

	[Fact]
	public void EstimatedRankFollowsTheCachedRanking ()
	{
		Start();
		Example.Do("start");
		Example.Do("canvas ResultCanvas");
		var result = Find<ResultCanvasManager>();
		Find<ConnectManager2>().LatestRanking.Clear();
		// Against 3, 2 and 1, a 2.5 is Rank 2, 0.5 is Rank 4, one past the last, and 2 ties the
		// second entry and takes its place.
		Assert.Equal("Net work error", result.getRanking(2.5f));
		Find<ConnectManager2>().LatestRanking = new Dictionary<int, Ranking> { { 1, new Ranking { Score = 3 } }, { 2, new Ranking { Score = 2 } }, { 3, new Ranking { Score = 1 } } };
		Assert.Equal("Rank 2", result.getRanking(2.5f));
		Assert.Equal("Rank 4", result.getRanking(0.5f));
		Find<Root>().Language = SystemLanguage.Japanese;
		Assert.Equal("2 位", result.getRanking(2));
	}

	[Fact]
	public void RankingListShowsRanksScoresAndNames ()
	{
		Seed("Amy", 1);
		Seed("Bob", 2);
		Start(RuntimePlatform.LinuxPlayer, SystemLanguage.Japanese);
		Assert.Contains("RankingText: 1位\t2.00秒\tBob | 2位\t1.00秒\tAmy", Example.Do("canvas RankingCanvas"));
	}

	[Fact]
	public void RankingListSaysWhenThereIsNoDataAndPagesLongLists ()
	{
		Start();
		Assert.Contains("RankingText: Could not get data.", Example.Do("canvas RankingCanvas"));
		for(int i = 1; i <= 100; i++){
			Find<ConnectManager2>().LatestRanking[i] = new Ranking { Name = "P" + i, Score = 200 - i };
		}
		Example.Do("canvas RankingCanvas");
		Assert.DoesNotContain("Rank100\t", Example.Do("wait 0.2"));
		// After reopening with 100 entries, Rank100 is off the first view; scroll 0 shows it and
		// scroll 1 the top again.
		Assert.Contains("Rank100\t", Example.Do("scroll 0"));
		Assert.Contains("Rank1\t", Example.Do("scroll 1"));
	}

	[Fact]
	public void LanguageToggleTurnsTheTextsJapanese ()
	{
		Start();
		Example.Do("canvas RankingCanvas");
		// Any argument but "en" picks Japanese, and the main canvas made next shows the hint in
		// it.
		Example.Do("lang jp");
		Assert.Contains("Hint: 画面を押すとしゃがみます", Example.Do("canvas MainCanvas"));
	}

	[Fact]
	public void LocalizedTextFollowsTheLanguageWithItsSize ()
	{
		Start(RuntimePlatform.LinuxPlayer, SystemLanguage.Japanese);
		Example.Do("canvas MainCanvas");
		var hint = Find<LocalizeText>().myText;
		Assert.Equal(20, hint.fontSize);
		Find<Root>().Language = SystemLanguage.English;
		// Eight seconds of frames after the switch bring back the English text and Text's default
		// size 14.
		Example.Do("wait 8");
		Assert.Equal("Hold the screen to crouch", hint.text);
		Assert.Equal(14, hint.fontSize);
	}

	[Fact]
	public void NewGuidGivesANewNameAndGuidAndSavesThem ()
	{
		Start();
		Example.Do("canvas RankingCanvas");
		var name = DataManager.saveData.MyName;
		var guid = DataManager.saveData.Guid;
		var screen = Example.Do("guid");
		Assert.NotEqual(name, DataManager.saveData.MyName);
		Assert.NotEqual(guid, DataManager.saveData.Guid);
		Assert.Contains("Message: New GUID : " + DataManager.saveData.Guid, screen);
		Assert.Contains(DataManager.saveData.Guid, File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.txt")));
	}

	/// <summary>
	/// The 22-character name also holds "_" yet reports the length, so length is checked before
	/// characters; only Alice changes the shown name from Same.
	/// </summary>
	[Theory]
	[InlineData("", "Name is empty.")]
	[InlineData("a_bcdefghijklmnopqrstu", "The name is too long.")]
	[InlineData("a_b", "That contains the special character name can not be registered.")]
	[InlineData("Same", "This is the same name.")]
	[InlineData("Alice", "Has been sent. Please wait.")]
	public void NameRegistrationChecksTheNameThenQueuesIt (string name, string message)
	{
		Start();
		DataManager.saveData.MyName = "Same";
		Example.Do("canvas NameCanvas");
		Assert.Contains("Message: " + message, Example.Do("name " + name));
		Assert.Equal(name == "Alice" ? name : "Same", Find<NameCanvasManager>().Name.text);
	}

	[Fact]
	public void ServerRepliesRefreshTheRankingInTheOrderQueued ()
	{
		Seed("Bob", 1);
		Start();
		var connect = Find<ConnectManager2>();
		Assert.Equal("Bob", connect.LatestRanking[1].Name);
		// Score first, then name, under the same GUID: the reply lists the player first as New,
		// where the other order would end with the score request setting Old.
		var score = server + Find<HttpQuery>().sendScore("Old", "9.00");
		Assert.True(connect.SetAddQueue(score));
		Assert.False(connect.SetAddQueue(score));
		connect.SetAddQueue(server + Find<HttpQuery>().registerName("New"));
		Example.Do("wait 0.1");
		Assert.Equal("New", connect.LatestRanking[1].Name);
		Assert.Equal("New", DataManager.saveData.MyName);
		// This request fails, and a failed reply leaves the last two-entry ranking in place.
		connect.SetAddQueue("http://127.0.0.1:1/ranking");
		Example.Do("wait 0.1");
		Assert.Equal(2, connect.LatestRanking.Count);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, SystemLanguage.Japanese, 200, 200, 0)]
	[InlineData(RuntimePlatform.Android, SystemLanguage.English, 20, 20, 450)]
	[InlineData(RuntimePlatform.IPhonePlayer, SystemLanguage.Japanese, 0, 0, 0)]
	public void AdsFollowThePlatformAndLanguageRates (RuntimePlatform platform, SystemLanguage language, int nend, int gameFeat, int adMob)
	{
		Start(platform, language);
		Random.seed = 1;
		for(int i = 0; i < 1000; i++){
			Find<AdsManager>().showIS();
		}
		Find<AdsManager>().showGF();
		// Each count must fall within 10% of its rate per 1000, plus 5: 200 allows 175 to 225, and
		// 0 allows up to 5.
		Assert.InRange(Engine.Log.Count(l => l == "Nend interstitial shown"), nend * 9 / 10 - 5, nend * 11 / 10 + 5);
		Assert.InRange(Engine.Log.Count(l => l == "GameFeat popup shown"), gameFeat * 9 / 10 - 5, gameFeat * 11 / 10 + 5);
		Assert.InRange(Engine.Log.Count(l => l == "AdMob interstitial shown"), adMob * 9 / 10 - 5, adMob * 11 / 10 + 5);
		Assert.Equal(platform == RuntimePlatform.Android ? 1 : 0, Engine.Log.Count(l => l == "GameFeat wall shown"));
	}
}
