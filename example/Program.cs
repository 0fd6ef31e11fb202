// The example host: it does the engine's part for the scripts in src/. It builds each scene's objects
// in code (no scene files, no art), runs the frames and delivers the player's taps, one command a line
// on standard input, and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Start();
		// ReadLine gives null only at the end of input, which ends the loop; each other line goes
		// to Command, which prints the screen after it.
		for (string line; (line = Console.ReadLine()) != null;)
			Command(line);
	}

	public static void Start()
	{
		// The build list order is the scene index: 0 is MainMenu, 1 is LevelSelection, and Level1
		// to Level10 take 2 to 11, so LoadLevel("Level3") loads index 4.
		Engine.scenes = new[] { "MainMenu", "LevelSelection" }.Concat(Enumerable.Range(1, 10).Select(i => "Level" + i)).ToArray();
		// Engine.Switch calls this with the scene's name on every load, so it must be set before
		// the first Load.
		Engine.build = Build;
		Engine.Load(0);
		// Load(0) builds the main menu, and this frame then runs each script's Start before the
		// first Print.
		Step();
		Print();
	}

	// "wait SECONDS", "swipe DX", or the name of the button that the player taps.
	public static void Command(string line)
	{
		// Only the first word picks the command and only the second is read as a number; anything
		// after is ignored.
		var word = line.Split(' ');
		if (word[0] == "wait") {
			// Seconds become 0.1 s frames, rounded: "wait 3" runs 30 frames and "wait 0.04" none.
			// The invariant culture makes a dot the decimal mark whatever the machine's locale.
			for (int i = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) * 10); i > 0; i--)
				Step();
		} else if (word[0] == "swipe") {
			Swipe(float.Parse(word[1], CultureInfo.InvariantCulture));
		} else {
			// A tap reaches every component of each object that is active when the tap starts. The
			// list is copied first because a handler may create objects, which adds to
			// Engine.objects.
			foreach (var o in Engine.objects.Where(o => o.activeInHierarchy).ToList())
				o.SendMessage(word[0]);
			// One frame then lets the tap's effects, and any scene load it asked for, show in the
			// print.
			Step();
		}
		Print();
	}

	// One frame of 0.1 s; a scene loaded at its end gets its first frame before the screen shows.
	static void Step()
	{
		// Only one extra frame runs, so a load asked for in that frame leaves its new scene built
		// but not yet started when the screen prints.
		if (Engine.Frame(0.1f))
			Engine.Frame(0.1f);
	}

	static void Swipe(float dx)
	{
		// Six frames: a press at i 0 (Began, mouse down), four moves, and a release at i 5 (Ended,
		// mouse up). The x goes in quarters and holds at the end, so "swipe -3" gives 0, -0.75,
		// -1.5, -2.25, -3, -3.
		for (int i = 0; i <= 5; i++) {
			Input.mouseDown = i == 0;
			Input.mouseUp = i == 5;
			Input.mousePosition = new Vector3(dx * Math.Min(i, 4) / 4, 0, 0);
			Input.touches = new[] { new Touch { phase = i == 0 ? TouchPhase.Began : i == 5 ? TouchPhase.Ended : TouchPhase.Moved } };
			Step();
		}
		// This leaves no touch for later frames; Engine.Frame clears the mouse down and up flags
		// itself.
		Input.touches = new Touch[0];
	}

	static void Print()
	{
		Console.WriteLine("== " + Engine.scenes[Application.loadedLevel]);
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) {
			var shows = new List<string>();
			if (o.GetComponent<Text>() is Text text && text.enabled)
				shows.Add(text.text);
			if (o.GetComponent<GUIText>() is GUIText guiText && guiText.enabled)
				shows.Add(guiText.text);
			if (o.GetComponent<AudioSource>()?.isPlaying == true)
				shows.Add("playing");
			if (o.GetComponent<EllipsoidParticleEmitter>()?.emit == true)
				shows.Add("emitting");
			if (o.GetComponent<EasyButton>()?.enable == false)
				shows.Add("disabled");
			if (o.GetComponent<Animator>()?.GetBool("BikeGo") == true)
				shows.Add("BikeGo");
			if (o.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
				shows.Add(sprite.sprite.name);
			if (o.GetComponent<MeshFilter>() is MeshFilter marks)
				shows.Add(marks.mesh.triangles.Length / 6 + " quads");
			if (o.GetComponent<WaypointRider>() != null)
				shows.Add("at " + o.transform.position);
			// Line breaks in texts become spaces, so "/1\nLap" prints as "/1 Lap" and every object
			// stays on one line.
			Console.WriteLine(o.name + (shows.Count > 0 ? ": " + string.Join(", ", shows).Replace("\n", " ") : ""));
		}
	}

	static void Build(string scene)
	{
		if (scene == "MainMenu")
			MainMenu();
		else if (scene == "LevelSelection")
			LevelSelection();
		else
			Level();
	}

	static void MainMenu()
	{
		var menu = Add<MainMenu>("MainMenu");
		// Bike0 to Bike5 carry Animators so Print can show their BikeGo flag; the BuyBike objects
		// are bare.
		menu.Bike = Enumerable.Range(0, 6).Select(i => Add<Animator>("Bike" + i).gameObject).ToArray();
		menu.BuyBike = Enumerable.Range(0, 6).Select(i => Make("BuyBike" + i)).ToArray();
		menu.myMoney = Add<Text>("myMoney");
		menu.Buble = Add<EllipsoidParticleEmitter>("Buble").gameObject;
		menu.playerName = Add<InputField>("playerName");
		// Fill runs after the fields set above, so only the remaining GameObject fields get new
		// objects.
		Fill(menu);
		Add<AudioSource>("music").gameObject.AddComponent<BGMusic>();
		Add<Notification>("Notification");
	}

	static void LevelSelection()
	{
		Add<Camera>("Camera");
		var scroll = Add<ScrollViewScript>("ScrollViewScript");
		scroll.objectsParent = Make("objectsParent").transform;
		// The level objects and locks are children of objectsParent, so moving that parent moves
		// them. The locks cover levels 2 to 10 and are named "2lock" to "10lock".
		scroll.objects = Enumerable.Range(1, 10).Select(i => Make("Level" + i, scroll.objectsParent).transform).ToList();
		scroll.Lock = Enumerable.Range(2, 9).Select(i => Make(i + "lock", scroll.objectsParent)).ToArray();
		scroll.KMText = Enumerable.Range(1, 10).Select(i => Make("KMText" + i)).ToArray();
		scroll.RSText = Enumerable.Range(1, 10).Select(i => Make("RSText" + i)).ToArray();
		scroll.positionIndicatorsParent = Make("positionIndicatorsParent").transform;
		var prefabs = Make("prefabs");
		// Under this inactive parent the indicator takes no part in frames or the print, yet its
		// own activeSelf stays true. Instantiate copies that flag, so the clones made from it at
		// the root are active.
		prefabs.SetActive(false);
		scroll.indicatorPrefabRef = Add<SpriteRenderer>("indicator", prefabs.transform).gameObject;
		scroll.blankSpriteRef = new Sprite { name = "blank" };
		scroll.SelectedSpriteRef = new Sprite { name = "selected" };
		scroll.twoObjectsDistance = 8;
		scroll.minDistanceToScroll = 1;
		Fill(scroll);
		Fill(Add<LevelSelection>("LevelSelection")).lodingpage.SetActive(false);
	}

	// One track for every level: a loop of 40 waypoints, the finish line at the first.
	static void Level()
	{
		var track = Make("track");
		// Hiding the track keeps its 40 waypoints out of the print and out of frames, while their
		// positions still work.
		track.SetActive(false);
		var way = Enumerable.Range(0, 40).Select(i => Make("waypoint" + i, track.transform).transform).ToArray();
		for (int i = 0; i < 40; i++)
			way[i].position = new Vector3(64 * (float)Math.Cos(i * Math.PI / 20), 0, 64 * (float)Math.Sin(i * Math.PI / 20));
		var finish = Add<CheckPoint>("CheckPoint");
		finish.transform.position = way[0].position;
		var line = finish.gameObject.AddComponent<Collider>();
		line.isTrigger = true;
		// A radius of 3 leaves the start, about 5 units from waypoint0, outside the finish
		// trigger.
		line.radius = 3;
		var marks = Add<MeshFilter>("Skidmarks").gameObject.AddComponent<RMCSkidmarks>();
		float[] aiSpeeds = { 16, 24, 13, 17, 14, 15 };
		var bikes = new Transform[6];
		var ai = new Transform[6];
		for (int i = 0; i < 6; i++) {
			// All six player bikes, Bike1 to Bike6, are built with top speeds 20 to 30, and each
			// lays marks into the one Skidmarks mesh.
			var bike = Rider<RMCRealisticMotorcycleController>("Bike" + (i + 1), "Player", way);
			bike.topSpeed = 20 + 2 * i;
			bike.skidmarks = marks;
			bike.gameObject.AddComponent<CarCheckPoint>().checkPoint = finish.transform;
			bikes[i] = bike.transform;
			// The AI riders are tagged AI1 to AI6 and take their speeds from aiSpeeds in that
			// order.
			var rider = Rider<EnemyRMCRealisticMotorcycleController>("AI" + (i + 1), "AI" + (i + 1), way);
			rider.speed = aiSpeeds[i];
			rider.gameObject.AddComponent<AICheckPoint>().checkPoint = finish.transform;
			ai[i] = rider.transform;
		}
		finish.playerBike = bikes;
		finish.Enemy = ai;
		finish.scoreCard = Make("scoreCard");
		// The seven Texts, name1 to name7, are children of scoreCard, so hiding scoreCard hides
		// them too.
		finish.name = Enumerable.Range(1, 7).Select(i => Add<Text>("name" + i, finish.scoreCard.transform)).ToArray();
		finish.Lap = Add<Text>("Lap");
		finish.TotalLap1 = Add<Text>("TotalLap1");
		var countDown = Add<StartCountDown>("StartCountDown");
		countDown.countDown = Add<GUIText>("countDown");
		countDown.AI = ai;
		var ranking = Add<Ranking>("Ranking");
		ranking.playerBike1 = bikes;
		ranking.AIBike = ai;
		ranking.rank = Add<Text>("rank");
		ranking.TotalRank = Add<Text>("TotalRank");
		var pedal = Add<Accelaration>("Accelaration");
		finish.pause = Add<EasyButton>("pauseBtn");
		pedal.pauseBtn = finish.pause.gameObject;
		Fill(pedal);
		Add<AudioSource>("music").gameObject.AddComponent<BGMusic1>();
	}

	// A bike on the track just past the finish line, heading for the second waypoint.
	static T Rider<T>(string name, string tag, Transform[] way) where T : WaypointRider, new()
	{
		var rider = Add<T>(name);
		rider.gameObject.tag = tag;
		// Each rider starts halfway between the finish waypoint and the next, about 5 units from
		// the line and so outside its radius of 3.
		rider.transform.position = (way[0].position + way[1].position) * 0.5f;
		rider.gameObject.AddComponent<Collider>().radius = 1;
		rider.waypoints = way;
		rider.currentWaypoint = 1;
		return rider;
	}

	static GameObject Make(string name, Transform parent = null)
	{
		var o = new GameObject(name);
		// The Transform parent setter keeps the world position, so a new object stays at the
		// origin whatever it is parented to.
		o.transform.parent = parent;
		return o;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	// Each GameObject field still empty gets a new object named after it.
	static T Fill<T>(T script)
	{
		// Fill reads only the public fields of the static type T, inherited ones included; arrays
		// and fields already set are left as they are.
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType == typeof(GameObject) && f.GetValue(script) == null)
				f.SetValue(script, Make(f.Name));
		return script;
	}
}
