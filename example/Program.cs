// Does the engine's part for the game's scripts: builds the level scene in code (engine scenes are
// not written), runs its frames and takes a player's input as commands on standard input.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Routes command lines to the level's objects, which every helper finds by the name Build gave
/// them, so an object renamed in Build must also be renamed in the command switch and in Show.
/// </summary>
public static class Program
{
	static string scene;

	public static void Main() => Run(Console.In);

	/// <summary>
	/// Load is hooked before the first LoadScene because the stub calls sceneLoaded inside
	/// LoadScene, so the level is built and has run one frame before the first line is read. Plain
	/// assignment replaces any earlier handler, so repeated runs do not stack it.
	/// </summary>
	public static void Run(TextReader input)
	{
		SceneManager.sceneLoaded = Load;
		SceneManager.LoadScene("LoadLevelScene");
		for (string line; (line = input.ReadLine()) != null;) Command(line);
	}

	/// <summary>
	/// LoadScene has already dropped every object, so loading LoadLevelScene again rebuilds the
	/// whole level from scratch, and any other name leaves the world empty.
	/// </summary>
	static void Load(string name)
	{
		scene = name;
		if (name != "LoadLevelScene") return;
		Build();
		// A zero-length frame runs Start on each active behaviour, such as MissionCtrl finding
		// GamePlane, without moving any clock.
		Engine.Frame(0);
	}

	static void Build()
	{
		GameObject gamePlane = Make("GamePlane");
		gamePlane.AddComponent<Stunt>();
		GameObject camera = Make("ThirdCamera", gamePlane);
		camera.AddComponent<ThirdCameraCtrl>();
		gamePlane.AddComponent<plane>().ThirdCamera = camera;

		MissionCtrl mission = Make("a_Mission").AddComponent<MissionCtrl>();
		// MissionCtrl counts a target as reached within reachDistance, 10 by default, so 'fly' to
		// these exact points reaches them.
		mission.missionList = new[] { Make("Target1", null, 0, 0, 100).transform, Make("Target2", null, 50, 0, 200).transform, Make("Target3", null, 0, 50, 300).transform };
		mission.time = 60;
		mission.jin = 45;
		mission.yin = 30;
		// The tests expect 50 seconds left to earn three medals, 35 to earn two, 20 to earn one
		// and 5 to earn none.
		mission.tong = 15;

		GameObject cabin = Make("Cabin");
		cabin.tag = "Cabin";
		// Hidden by zero scale, so it stays active; Shown in this class checks scale as well as
		// activity.
		cabin.AddComponent<Cabin>().Hide();
		Make("Arrow", null, 0, 3, 0).tag = "Arrow";
		Make("StuntBox", null, 0, 0, 50).AddComponent<StuntBox>();
		Make("Rock", null, 20, 0, 150);

		GameObject canvas = Make("Canvas");
		GUICtrl gui = canvas.AddComponent<GUICtrl>();
		// The tests expect the arrow at (0, 0, 2) in the cockpit view and at (0, 3, 0) in the
		// chase view.
		gui.ArrowPositionThird = new Vector3(0, 0, 2);
		gui.ArrowPositionFirst = new Vector3(0, 3, 0);
		Selectable viewButton = Make("ViewButton", canvas).AddComponent<Selectable>();

		GameObject clock = Make("TimeDisplay", canvas);
		clock.AddComponent<Text>();
		clock.AddComponent<Shadow>();
		clock.AddComponent<AudioSource>().clip = new AudioClip { name = "ps_Medal" };
		TimeDisplay timeDisplay = clock.AddComponent<TimeDisplay>();
		timeDisplay.bestTime1 = BestTime(1, canvas, new Color(1, 0.8f, 0, 1));
		timeDisplay.bestTime2 = BestTime(2, canvas, new Color(0.8f, 0.8f, 0.8f, 1));
		timeDisplay.bestTime3 = BestTime(3, canvas, new Color(0.8f, 0.5f, 0.2f, 1));
		GameObject target = Make("TargetDisplay", canvas);
		target.AddComponent<TargetDisplay>().Displaytext = target.AddComponent<Text>();

		// The group's local position makes (100, 100) the joystick's rest point, since the stub
		// adds parent positions; the tests expect the knob back there after a release.
		GameObject group = Make("JoystickGroup", canvas, 100, 100);
		GameObject joystick = Make("Joystick", group);
		TouchInput stick = joystick.AddComponent<TouchInput>();
		stick.ControlKnobImage = Make("Knob", joystick).AddComponent<Image>();
		stick.DeadZoneImg = Make("DeadZone", joystick).AddComponent<Image>();
		stick.DeadZoneX = stick.DeadZoneY = 0.2f;
		stick.CurveX = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.25f), new Keyframe(1, 1));
		stick.CurveY = new AnimationCurve();
		stick.SyncCurve = true;
		joystick.SendMessage("OnValidate");
		Make("TouchArea", canvas).AddComponent<TouchArea>().Input = stick;

		GameObject pause = Make("PauseMenu", canvas);
		gui.PauseMenu = pause.AddComponent<Pause>();
		Inactivator inactivator = pause.AddComponent<Inactivator>();
		inactivator.InterActiveObjects = new[] { viewButton };
		// When the pause menu locks, these are the controls the tests expect to lose
		// interactivity, or to be hidden when its Hide is set.
		inactivator.GroupObjects = new[] { group.AddComponent<CanvasGroup>() };

		GameObject win = Make("WinMenu", canvas);
		gui.WinMenu = win.AddComponent<Win>();
		// Medals and banner start inactive; the tests count a medal only when GameObject.Find,
		// which skips inactive objects, can see it.
		gui.WinMenu.MedalOne = Hidden("MedalOne", win);
		gui.WinMenu.MedalTwo = Hidden("MedalTwo", win);
		gui.WinMenu.MedalThree = Hidden("MedalThree", win);
		gui.WinMenu.TopBanner = Hidden("TopBanner", win);

		GameObject lose = Make("LoseMenu", canvas);
		gui.LoseMenu = lose.AddComponent<Lose>();
		gui.LoseMenu.ContextMessage = Make("LoseMessage", lose).AddComponent<Text>();
		foreach (GameObject menu in new[] { pause, win, lose })
		{
			menu.AddComponent<CanvasGroup>();
			menu.SetActive(false);
		}
	}

	/// <summary>
	/// Position is set after the parent, so x, y and z are local to the parent, or world
	/// coordinates without one.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static RectTransform Hidden(string name, GameObject parent)
	{
		GameObject g = Make(name, parent);
		g.SetActive(false);
		return (RectTransform)g.transform;
	}

	/// <summary>
	/// Row i sits 30·i below the canvas origin, so row 2 is at y −60. Show reports its CanvasGroup
	/// alpha, which the tests expect to be 0 once that row's mark is passed.
	/// </summary>
	static Text BestTime(int i, GameObject canvas, Color medal)
	{
		GameObject g = Make("BestTime" + i, canvas, 0, -30 * i);
		g.AddComponent<Shadow>().effectColor = medal;
		g.AddComponent<CanvasGroup>();
		return g.AddComponent<Text>();
	}

	/// <summary>Runs one command line; a line it can't carry out gets a one-line message.</summary>
	public static void Command(string line)
	{
		// An empty or all-space line leaves the array empty, so a[0] throws and the catch prints
		// the message, as it does for a missing or unparsable argument.
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (a[0])
			{
				// Each frame is 1/60 s, so 'frames 60' runs one second of game time; a count of
				// zero or less runs none.
				case "frames": for (int i = int.Parse(a[1]); i > 0; i--) Engine.Frame(1 / 60f); break;
				case "fly": Find("GamePlane").transform.position = new Vector3(float.Parse(a[1]), float.Parse(a[2]), float.Parse(a[3])); break;
				// press, drag and area find their object only while it is active; release sends a
				// pointer at (0, 0).
				case "press": Get<TouchInput>("Joystick", false).OnPointerDown(Pointer(a)); break;
				case "drag": Get<TouchInput>("Joystick", false).OnDrag(Pointer(a)); break;
				case "release": Get<TouchInput>("Joystick", false).OnPointerUp(new PointerEventData()); break;
				case "area": Get<TouchArea>("TouchArea", false).OnPointerDown(Pointer(a)); break;
				case "hit": Collide(a[1], "OnCollisionEnter"); break;
				case "leave": Collide(a[1], "OnCollisionExit"); break;
				// Finds inactive objects too. Words after the method name are joined into one
				// string, so 'click Canvas ShowLose You crashed' passes 'You crashed'; with none,
				// null goes and the stub gives each parameter its default.
				case "click": Find(a[1], true).SendMessage(a[2], a.Length > 3 ? string.Join(" ", a.Skip(3)) : null); break;
				case "show": Show(); break;
				default: throw new ArgumentException("unknown command");
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("Can't do '" + line + "': " + e.GetBaseException().Message);
		}
	}

	static GameObject Find(string name, bool hidden = false) =>
		GameObject.all.FirstOrDefault(g => g.name == name && (hidden || g.activeInHierarchy)) ?? throw new ArgumentException("no object " + name);

	static T Get<T>(string name, bool hidden = true) => Find(name, hidden).GetComponent<T>();

	static PointerEventData Pointer(string[] a) => new PointerEventData { position = new Vector2(float.Parse(a[1]), float.Parse(a[2])) };

	static void Collide(string name, string message)
	{
		GameObject gamePlane = Find("GamePlane"), other = Find(name);
		gamePlane.SendMessage(message, new Collision(other));
		other.SendMessage(message, new Collision(gamePlane));
	}

	static bool Shown(string name) => Find(name, true).activeInHierarchy && Get<Transform>(name).localScale.x > 0;

	static string BestTime(int i)
	{
		Text t = Get<Text>("BestTime" + i);
		return t.text + (t.color == Color.red ? " red" : "") + " alpha " + t.GetComponent<CanvasGroup>().alpha;
	}

	static void Show()
	{
		Console.WriteLine($"scene {scene}, level {GameData.nowLevel}, stopped {GameData.isStop}");
		if (scene == "LoadLevelScene")
		{
			plane p = Get<plane>("GamePlane");
			Console.WriteLine($"plane running {p.isRun}, view {(p.ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist ? "first" : "third")}, cabin shown {Shown("Cabin")}, arrow {Get<Transform>("Arrow").localPosition}");
			Console.WriteLine($"time {Get<Text>("TimeDisplay").text}, best times {BestTime(1)} | {BestTime(2)} | {BestTime(3)}, targets {Get<Text>("TargetDisplay").text}");
			Console.WriteLine($"joystick knob {Get<Transform>("Knob").position}, delta {Get<TouchInput>("Joystick").delta}");
			Console.WriteLine($"pause menu {Shown("PauseMenu")}, win menu {Shown("WinMenu")}, lose menu {Shown("LoseMenu")} '{Get<Text>("LoseMessage").text}', medals {new[] { "MedalOne", "MedalTwo", "MedalThree" }.Count(Shown)}, banner {Shown("TopBanner")}");
		}
		// The keys read belong to the current level, so level 3 shows levelstars3 and level4; a
		// key never set prints 0.
		int n = GameData.nowLevel;
		Console.WriteLine($"saved levelstars{n} {PlayerPrefs.GetInt("levelstars" + n)}, level{n + 1} unlocked {PlayerPrefs.GetInt("level" + (n + 1))}, allstars {PlayerPrefs.GetInt("allstars")}, level_num {PlayerPrefs.GetInt("level_num")}");
	}
}
