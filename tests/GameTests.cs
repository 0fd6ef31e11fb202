// Each job of the game, started as a player starts it through the example host, then the rules that
// the jobs rest on. The engine stand-in's state is static, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Engine and PlayerPrefs state is static and PlayerPrefs.txt lives in the working folder, so each
/// test opens with Begin to reset both.
/// </summary>
public class GameTests
{
	// A clean start: the given preferences alone, then the main menu.
	static void Begin(params (string key, int value)[] prefs)
	{
		// Clearing writes an empty PlayerPrefs.txt, so values saved by an earlier test or run
		// don't reach this one.
		PlayerPrefs.DeleteAll();
		foreach (var pref in prefs)
			PlayerPrefs.SetInt(pref.key, pref.value);
		// Start loads scene 0 through Engine.Load, which drops every object of the run before, so
		// Find only sees this run's objects.
		Program.Start();
	}

	static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Program.Command(command);
	}

	// From the menu into Level1 with the shown bike, to the GO that starts the race.
	static void Race()
	{
		// The first Play leaves the menu for LevelSelection and the second loads Level1, index 2.
		// Each tap's Step also runs the new scene's first frame, and "wait 3" is 30 frames.
		Do("Play", "Play", "wait 3");
	}

	static GameObject Find(string name)
	{
		// Names can repeat, for clones or objects kept across loads, so the most recently created
		// object is taken; Last throws when none matches.
		return Engine.objects.Last(o => o.name == name);
	}

	static T Find<T>(string name)
	{
		return Find(name).GetComponent<T>();
	}

	static string Printed(Action act)
	{
		// Console.Out is swapped to catch what the act prints and restored in finally, so a
		// failing act doesn't leave later output captured.
		var was = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try {
			act();
		} finally {
			Console.SetOut(was);
		}
		return printed.ToString();
	}

	[Fact]
	public void NextAndPreviousBrowseTheBikes()
	{
		Begin();
		Do("Next");
		Assert.True(Find<Animator>("Bike0").GetBool("BikeGo"));
		Assert.True(Find("Bike1").activeSelf);
		Assert.True(Find("BuyBike1").activeSelf);
		// "wait 1" is ten frames.
		Do("wait 1");
		Assert.False(Find("Bike0").activeSelf);
		Do("Previous", "wait 1");
		Assert.True(Find("Bike0").activeSelf);
		Assert.False(Find("Bike1").activeSelf);
		Assert.False(Find("BuyBike1").activeSelf);
	}

	[Fact]
	public void AlertBuysTheShownBike()
	{
		// 60000 leaving 10000 means the shown bike costs 50000, which is why 50000 is just enough
		// in PlayRidesTheOwnedBike and 40000 too little below.
		Begin(("Rupees", 60000));
		Do("Next", "Alert");
		Assert.Equal(10000, PlayerPrefs.GetInt("Rupees"));
		Assert.Equal(1, PlayerPrefs.GetInt("Bike1"));
		Assert.Equal("$10000", Find<Text>("myMoney").text);
		Assert.False(Find("BuyBike1").activeSelf);
		Assert.True(Find<EllipsoidParticleEmitter>("Buble").emit);
		Do("wait 2");
		Assert.False(Find<EllipsoidParticleEmitter>("Buble").emit);
	}

	[Fact]
	public void NotOwnedBikeOrTooLittleMoneyShowsTheLabelForASecond()
	{
		Begin(("Rupees", 40000));
		Do("Next", "Play");
		// Still scene 0: Play did not leave the menu.
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Find("BikeNotPurchaseLabel").activeSelf);
		Do("wait 1");
		Assert.False(Find("BikeNotPurchaseLabel").activeSelf);
		Do("Alert");
		Assert.Equal(40000, PlayerPrefs.GetInt("Rupees"));
		// The value is -1, not the 0 that GetInt gives for a missing key, so the menu saved it
		// itself.
		Assert.Equal(-1, PlayerPrefs.GetInt("Bike1"));
		Assert.True(Find("BikeNotPurchaseLabel").activeSelf);
		Do("wait 1");
		Assert.False(Find("BikeNotPurchaseLabel").activeSelf);
	}

	[Fact]
	public void PlayRidesTheOwnedBike()
	{
		Begin(("Rupees", 50000));
		Do("Next", "Alert", "wait 1");
		var menu = Find<MainMenu>("MainMenu");
		Do("Play");
		Assert.True(menu.LodingScreen.activeSelf);
		Assert.Equal(1, Application.loadedLevel);
		// Play on LevelSelection loads Level1, and "wait 5" passes the countdown before the pedal
		// is pressed.
		Do("Play", "wait 5", "Accelaration1", "wait 1");
		Assert.False(Find("Bike1").activeSelf);
		Assert.Same(Find("Bike2").transform, Find<CheckPoint>("CheckPoint").playerTransform);
		Assert.True(Find<RMCRealisticMotorcycleController>("Bike2").speed > 0);
	}

	[Fact]
	public void MusicFollowsTheSetting()
	{
		Begin();
		var music = Find<AudioSource>("music");
		Assert.True(music.isPlaying);
		Do("MusicOn");
		Assert.False(music.isPlaying);
		Do("MusicOff");
		Assert.True(music.isPlaying);
		Do("MusicOn", "Play", "Play");
		// After the load, Find takes the level's music, the last object of that name.
		Assert.False(Find<AudioSource>("music").isPlaying);
	}

	[Fact]
	public void MoreOpensTheStorePage()
	{
		Begin();
		Assert.Contains("Application.OpenURL(https://play.google.com/store/apps/developer", Printed(() => Do("More")));
	}

	[Fact]
	public void BackBringsTheMainButtonsBack()
	{
		Begin();
		Do("Next", "wait 1", "Back");
		Assert.False(Find("PreviousButton").activeSelf);
		Assert.True(Find("MainButton").activeSelf && Find("NextButton").activeSelf && Find("MoneyImage").activeSelf);
	}

	[Fact]
	public void MenuSendsTheReminder()
	{
		// The capture wraps Begin because the notification is sent while the menu starts.
		Assert.Contains("com.zeljkosassets.notifications.Notifier.sendNotification(", Printed(() => Begin()));
	}

	[Fact]
	public void SwipeSnapsToAPageAndBackLeaves()
	{
		Begin();
		// "swipe -3" turns to the second page; at 8 units a page, objectsParent ends at x = -8.
		Do("Play", "swipe -3", "wait 5");
		Assert.Equal(-8, Find("objectsParent").transform.position.x);
		Assert.True(Find("KMText2").activeSelf && Find("RSText2").activeSelf);
		Assert.False(Find("KMText1").activeSelf);
		// The second indicator clone marks page 2, and 2lock shows because its parent
		// objectsParent is active.
		Assert.Equal("selected", Engine.objects.Where(o => o.name == "indicator(Clone)").ElementAt(1).GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(Find("2lock").activeInHierarchy);
		Do("swipe 3", "wait 5");
		Assert.Equal(0, Find("objectsParent").transform.position.x);
		Assert.True(Find("KMText1").activeSelf);
		Do("Back");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LocksFollowTheUnlockedLevels()
	{
		Begin();
		// With no LevelUnlock saved, Level2 is locked: Play stays on index 1 and shows the alert
		// for one second.
		Do("Play", "swipe -3", "wait 5", "Play");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Find("LevelUnlockAlert").activeSelf);
		Do("wait 1");
		Assert.False(Find("LevelUnlockAlert").activeSelf);
		Begin(("LevelUnlock", 3));
		Do("Play", "swipe -3", "wait 5");
		Assert.False(Find("2lock").activeSelf);
		Assert.True(Find("3lock").activeSelf);
		Do("Play");
		// LevelUnlock 3 opens Level2, with 2lock hidden, but not Level3; Play loads index 3, which
		// is Level2.
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void LevelButtonsLoadTheChosenLevel()
	{
		Begin();
		Do("Play");
		var select = Find<LevelSelection>("LevelSelection");
		// down3 then play loads Level3, index 4, and the captured output shows that the activity
		// indicator was started.
		Assert.Contains("Handheld.StartActivityIndicator()", Printed(() => Do("down3", "play")));
		Assert.True(select.lodingpage.activeSelf);
		Assert.False(select.btn3.activeSelf);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void CountdownHoldsEveryoneUntilGo()
	{
		Begin();
		// The pedal is pressed during the countdown, yet no rider moves until GO.
		Do("Play", "Play", "Accelaration1");
		var start = Find("AI2").transform.position;
		foreach (var shown in new[] { "3", "2", "1" }) {
			Assert.Equal(shown, Find<GUIText>("countDown").text);
			Assert.Equal(start, Find("AI2").transform.position);
			Assert.Equal(start, Find("Bike1").transform.position);
			Do("wait 1");
		}
		Do("wait 1");
		Assert.Equal("GO", Find<GUIText>("countDown").text);
		Assert.NotEqual(start, Find("AI2").transform.position);
		Assert.NotEqual(start, Find("Bike1").transform.position);
		Do("wait 1");
		Assert.False(Find<GUIText>("countDown").enabled);
	}

	[Fact]
	public void PedalSpeedsUpAndSlowsDown()
	{
		Begin();
		Race();
		var bike = Find<RMCRealisticMotorcycleController>("Bike1");
		Do("Accelaration1", "wait 2");
		float fast = bike.speed;
		Assert.True(fast > 0);
		Do("Up", "wait 1");
		// Once the pedal is not held, the bike slows by a quarter of its top speed each second.
		Assert.True(bike.speed < fast);
		Do("Accelaration1", "wait 1");
		fast = bike.speed;
		Do("Break", "wait 1");
		Assert.True(bike.speed < fast);
	}

	[Fact]
	public void FinishLineCountsLaps()
	{
		Begin(("Lap1", 1));
		Race();
		Do("Accelaration1", "wait 32");
		Assert.Equal("1", Find<Text>("Lap").text);
		Assert.Equal("/1\nLap", Find<Text>("TotalLap1").text);
		Assert.Equal(0, CarCheckPoint.currentLap);
		Assert.All(Enumerable.Range(1, 6), i => Assert.Equal(0, Find<AICheckPoint>("AI" + i).currentLap));
		Assert.False(Find("scoreCard").activeSelf);
	}

	[Fact]
	public void RankFollowsThePlayer()
	{
		Begin();
		Race();
		Do("Accelaration1", "wait 3");
		// The rank text is the place and its suffix, and TotalRank is a line break and the count
		// of 7 riders; three seconds in, the player is still last.
		Assert.Equal("7 th\n/7", Find<Text>("rank").text + " " + Find<Text>("TotalRank").text);
		Do("wait 17");
		Assert.Equal("2 nd\n/7", Find<Text>("rank").text + " " + Find<Text>("TotalRank").text);
	}

	[Fact]
	public void RankSuffixesAndTies()
	{
		Begin();
		Race();
		var ai = Enumerable.Range(1, 6).Select(i => Find<EnemyRMCRealisticMotorcycleController>("AI" + i)).ToArray();
		foreach (var rider in ai)
			rider.speed = 0;
		Find<RMCRealisticMotorcycleController>("Bike1").rankCount = 5;
		string[] suffixes = { "st", "nd", "rd", "th", "th", "th", "th" };
		for (int rank = 7; rank >= 1; rank--) {
			for (int i = 0; i < 6; i++)
				ai[i].rankCount = i < rank - 1 ? 9 : 0;
			// One frame lets Ranking recount.
			Do("wait 0.1");
			Assert.Equal(rank + " " + suffixes[rank - 1] + "\n/7", Find<Text>("rank").text + " " + Find<Text>("TotalRank").text);
		}
		// A tie at 5 with AI1 still ranks the player first.
		ai[0].rankCount = 5;
		Do("wait 0.1");
		Assert.Equal("1", Find<Text>("rank").text);
	}

	[Fact]
	public void FinishListsTheRidersAndPaysSecondPlace()
	{
		Begin();
		Do("Play", "Play");
		// A second trigger carrying the script, which every rider passes again after finishing.
		((GameObject)GameObject.Instantiate(Find("CheckPoint"))).transform.position = Find("waypoint2").transform.position;
		Do("wait 3", "Accelaration1", "wait 32");
		Assert.True(Find("scoreCard").activeSelf);
		// The score card lists the finishing order from first to seventh.
		Assert.Equal("AI2 Bike1 AI4 AI1 AI6 AI5 AI3", string.Join(" ", Enumerable.Range(1, 7).Select(i => Find<Text>("name" + i).text)));
		Assert.False(Find<EasyButton>("pauseBtn").enable);
		// Second place pays 5000 and raises LevelUnlock to 3.
		Assert.Equal(5000, PlayerPrefs.GetInt("Rupees"));
		Assert.Equal(3, PlayerPrefs.GetInt("LevelUnlock"));
	}

	[Theory]
	[InlineData("down2", "AI2", 10, 12000, 4)]
	[InlineData("down1", "AI4", 25, 0, 0)]
	public void FirstPlacePaysItsLevelsAmountAndThirdNothing(string level, string rider, float speed, int rupees, int unlock)
	{
		Begin();
		Do("Play", level, "play");
		Find<EnemyRMCRealisticMotorcycleController>(rider).speed = speed;
		Do("wait 3", "Accelaration1", "wait 32");
		Assert.Equal(rupees, PlayerPrefs.GetInt("Rupees"));
		Assert.Equal(unlock, PlayerPrefs.GetInt("LevelUnlock"));
	}

	[Fact]
	public void PauseResumeRestartAndMainMenu()
	{
		Begin();
		Race();
		Do("Accelaration1", "Pause");
		Assert.True(Find("PauseMenu").activeSelf);
		Assert.False(Find("pauseBtn").activeSelf);
		var at = Find("Bike1").transform.position;
		Do("wait 2");
		// While paused, the bike does not move through two seconds of frames.
		Assert.Equal(at, Find("Bike1").transform.position);
		Do("Resume", "wait 1");
		Assert.NotEqual(at, Find("Bike1").transform.position);
		Do("Pause", "Restart", "wait 1");
		// Restart reloads the same scene, index 2, whose countdown has reached 2 after one second.
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("2", Find<GUIText>("countDown").text);
		Do("MainMenu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void BrakingLeavesSkidMarks()
	{
		Begin();
		Race();
		Do("Accelaration1", "wait 3", "Break", "wait 1");
		// Quads are counted from the mesh's triangle indices, six per quad, as Print does.
		Assert.Equal(10, Find<MeshFilter>("Skidmarks").mesh.triangles.Length / 6);
	}

	[Fact]
	public void SkidMarksLinkNoOverwrittenMarkAndSkipNegativeIntensity()
	{
		Begin();
		var marks = new GameObject("marks");
		marks.AddComponent<MeshFilter>();
		var skid = marks.AddComponent<RMCSkidmarks>();
		// A negative intensity adds nothing and returns -1.
		Assert.Equal(-1, skid.AddSkidMark(Vector3.zero, Vector3.up, -1, -1));
		int last = -1;
		for (int i = 0; i < 1030; i++)
			last = skid.AddSkidMark(new Vector3(i, 0, 0), Vector3.up, 1, last);
		Assert.Equal(1029, last);
		// One frame runs before the mesh is read.
		Do("wait 0.1");
		var v = marks.GetComponent<MeshFilter>().mesh.vertices;
		Assert.True(v.Length / 4 > 1000);
		// Neighbouring marks are 1 unit apart, so a quad whose corners are 2 or more apart in x
		// would join marks that are not neighbours.
		Assert.All(Enumerable.Range(0, v.Length / 4), q => Assert.True(Math.Abs(v[4 * q].x - v[4 * q + 2].x) < 2));
	}
}
