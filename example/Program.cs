// The start: a console host that does Unity's part for the scripts in src/. It registers the scenes
// in build order with the engine stand-in, loads scene 0, and runs frames of a fixed step for the
// commands typed on standard input, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene from code and turns each typed line into engine input plus a run of fixed
/// frames; Command is public so the tests drive the game with the same lines a user types.
/// </summary>
public static class Program
{
	/// <summary>
	/// Seconds per frame before Time.timeScale; wait S becomes S / Step frames, so wait 5 runs 250
	/// frames.
	/// </summary>
	public const float Step = 0.02f;

	/// <summary>
	/// Runs on the first use of Program, so a test's first Program.Command registers the builders
	/// before its frame builds the pending scene. Build indices follow the order of Add: 0 splash,
	/// 1 main menu, 2 level selection, 3 to 12 the ten levels, which share one builder; the tests
	/// pair scene 2 + n with the pref level = n.
	/// </summary>
	static Program()
	{
		Engine.Scenes.Add(Splash);
		Engine.Scenes.Add(MainMenu);
		Engine.Scenes.Add(LevelSelection);
		for (int level = 1; level <= 10; level++)
		{
			Engine.Scenes.Add(Level);
		}
	}

	public static void Main()
	{
		Console.WriteLine("Commands: click NAME [N], key Escape, gas X, enter NAME, exit NAME, wait S, show");
		// Only queues scene 0; it is built on the frame of the first command that runs frames, so
		// a blank or unreadable line leaves the world empty.
		Application.LoadLevel(0);
		string line;
		// hasQuit is checked before each read, so a quit during a command ends the loop without
		// waiting for more input.
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			string answer = Command(line);
			if (answer.Length > 0)
			{
				Console.WriteLine(answer);
			}
		}
	}

	/// <summary>Carries out one typed command and runs its frames; returns the answer to print.</summary>
	public static string Command(string line)
	{
		// Removing empty entries lets repeated spaces through; a blank line returns at once and
		// runs no frame.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return "";
		}
		// Null for a one-word command; click, key, gas and wait then throw ArgumentNullException
		// from GetMethod, Enum.Parse or float.Parse, which the filter below turns into can't read.
		string name = words.Length > 1 ? words[1] : null;
		// Every accepted command runs at least one frame, which is when the scripts' Update sees a
		// typed key or axis.
		int frames = 1;
		try
		{
			switch (words[0])
			{
				case "click":
					// The first enabled script on an active object, in creation order, that
					// declares a public instance method of that name; DeclaredOnly keeps inherited
					// members such as Invoke from matching.
					MonoBehaviour script = Engine.Objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>())
						.FirstOrDefault(b => b.enabled && b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
					if (script == null)
					{
						return "nothing here has " + name;
					}
					// Extra words become int arguments: click Goto_Level_X 2 passes 2. A
					// non-number throws FormatException, a wrong argument count
					// TargetParameterCountException and a wrong type ArgumentException, all caught
					// below; exceptions thrown inside the method are logged by Engine.Send
					// instead.
					Engine.Send(script, name, words.Skip(2).Select(w => (object)int.Parse(w)).ToArray());
					break;
				case "key":
					// KeyCode has only Escape, so any other name throws ArgumentException.
					Input.SendKeyUp(Enum.Parse<KeyCode>(name));
					break;
				case "gas":
					// Invariant culture reads the dot in gas 0.5 on any locale; the value holds
					// for later frames until the next gas.
					Input.SetAxis("Vertical", float.Parse(name, CultureInfo.InvariantCulture));
					break;
				case "enter":
				case "exit":
					// Both lookups see active objects only; the player is the first active object
					// tagged Player.
					GameObject zone = GameObject.Find(name);
					GameObject player = GameObject.FindGameObjectWithTag("Player");
					if (zone == null || player == null)
					{
						return "no zone " + name + " or no player here";
					}
					Engine.Trigger(player, zone, words[0] == "enter");
					break;
				case "wait":
					// Rounded to whole frames and never fewer than one: wait 0.44 gives 22 frames,
					// while wait 0.001 rounds 0.05 down to 0 and still runs 1.
					frames = Math.Max(1, (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) / Step));
					break;
				case "show":
					break;
				default:
					return "unknown command: " + line;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is TargetParameterCountException)
		{
			return "can't read: " + line;
		}
		for (int i = 0; i < frames && !Application.hasQuit; i++)
		{
			Engine.Frame(Step);
		}
		return words[0] == "show" ? Show() : "";
	}

	static string Show()
	{
		// GUI.drawn is cleared before each frame's OnGUI pass, so an overlay appears only if
		// something drew during the last frame.
		string state = "scene " + Application.loadedLevel + ", timeScale " + Time.timeScale + ", audio paused " + AudioListener.pause;
		if (GUI.drawn != null)
		{
			state += ", overlay " + GUI.drawn;
		}
		return state + "\n" + string.Concat(Engine.Objects.Where(o => o.activeSelf).Select(o => "  " + o + "\n"))
			+ "prefs: " + PlayerPrefs.Listing();
	}

	/// <summary>
	/// SetActive(true) asks the engine for Awake, but while a builder runs the engine defers it
	/// until Load has wired every field; an object made inactive gets no Awake until it is
	/// activated.
	/// </summary>
	static GameObject Make(string name, bool active = true)
	{
		GameObject made = new GameObject(name);
		made.SetActive(active);
		return made;
	}

	static void Splash()
	{
		GameObject splash = Make("Splash");
		// The slider sits on the splash object itself, so Find("Splash") reaches both.
		splash.AddComponent<SplashScreen>().loadingSlider = splash.AddComponent<Slider>();
	}

	static void MainMenu()
	{
		MainMenuCanvasScript menu = Make("MainMenuCanvas").AddComponent<MainMenuCanvasScript>();
		menu.MainMenuPanel = Make("MainMenuPanel");
		menu.Exit_box = Make("Exit_box");
		menu.soundOn = Make("soundOn");
		menu.soundOff = Make("soundOff");
		menu.LoadingSign = Make("LoadingSign");
	}

	static void LevelSelection()
	{
		LevelSelector selector = Make("LevelSelector").AddComponent<LevelSelector>();
		// Index i holds the lock and button of level i + 1; buttons start not interactable, and
		// the tests expect level 1's to be made interactable on a first run.
		selector.Locks = new GameObject[10];
		selector.ButtonsAll = new Button[10];
		for (int i = 0; i < 10; i++)
		{
			selector.Locks[i] = Make("Lock" + (i + 1));
			selector.ButtonsAll[i] = Make("Button" + (i + 1)).AddComponent<Button>();
			selector.ButtonsAll[i].interactable = false;
		}
		selector.RectMain = Make("RectMain").AddComponent<RectTransform>();
		selector.LoadingSign = Make("LoadingSign");
		selector.panel1 = Make("panel1");
		selector.panel2 = Make("panel2");
		selector.OtherGUI = Make("OtherGUI");
		selector.HelpDialogue = Make("HelpDialogue");
		// autotest writes into the Text on the same object; the tests compare that Text with its
		// autostring.
		selector.HelpDialogue.AddComponent<autotest>().txtaree = selector.HelpDialogue.AddComponent<Text>();
		selector.StartButton = Make("StartButton");
	}

	/// <summary>
	/// Every level index builds this same scene with all ten players and level objects; the tests
	/// expect only the pair for the pref level to stay active.
	/// </summary>
	static void Level()
	{
		GameObject mode = Make("GameMode");
		GameModeSelection selection = mode.AddComponent<GameModeSelection>();
		GamePlayController play = mode.AddComponent<GamePlayController>();
		// Starts disabled, so the engine runs neither its Start nor its Update; the tests expect
		// it enabled after setup.
		play.enabled = false;
		CanvasController canvas = Make("Canvas").AddComponent<CanvasController>();
		canvas.pauseMenu = Make("pauseMenu");
		canvas.GameOverDialogue = Make("GameOverDialogue");
		canvas.LevelCompleteDialogue = Make("LevelCompleteDialogue");
		canvas.GamePlayGraphics = Make("GamePlayGraphics");
		canvas.pause_btn = Make("pause_btn");
		play.MainCanvas = canvas;
		play.VehicleTemperature = Make("TemperatureSlider").AddComponent<Slider>();
		play.SpeedDial = Make("SpeedDial").AddComponent<Text>();
		Make("Camera").AddComponent<CameraFade>().BlackTexture = new Texture2D { name = "Black" };

		// Two shared materials: each renderer starts with plain in both slots, and the tests read
		// slot 1 to see mud. The materials getter returns a copy, so a change counts only once it
		// is assigned back.
		Material plain = new Material { name = "PlainTyre" };
		Material muddy = new Material { name = "MuddyTyre" };
		selection.LevelObjects = new GameObject[10];
		selection.Players = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			selection.LevelObjects[i] = Make("LevelObjects" + (i + 1));
			GameObject player = selection.Players[i] = Make("Player" + (i + 1));
			player.tag = "Player";
			player.AddComponent<Collider>();
			player.AddComponent<car>();
			player.AddComponent<VehcileMassModifier>();
			player.AddComponent<VehicleCollsion>();
			TyreSplashDetect tyres = player.AddComponent<TyreSplashDetect>();
			tyres.TyreRenderer = player.AddComponent<Renderer>();
			tyres.TyreRenderer.materials = new[] { plain, plain };
			tyres.PlainTyreMaterial = plain;
			tyres.MuddyTyreMaterial = muddy;
			tyres.WaterSplash = Make("WaterSplash" + (i + 1), false);
			tyres.MudSplash = Make("MudSplash" + (i + 1), false);
			// Disabled at start; the driving test expects it on between heat 80 and 100.
			player.AddComponent<AudioSource>().enabled = false;
		}

		// The tagged zones are told apart by tag; Gate and Hint stay Untagged and carry their own
		// scripts, which Engine.Trigger also reaches.
		Zone("Goal", "Goal");
		Zone("Fall", "LevelFailed");
		Zone("Water", "Water");
		Zone("Mud", "Mud");
		GameObject gate = Zone("Gate", "Untagged");
		gate.AddComponent<BarrierScript>();
		gate.AddComponent<Animator>();
		gate.AddComponent<AudioSource>();
		HintScript hint = Zone("Hint", "Untagged").AddComponent<HintScript>();
		hint.HintTexture = "Keep the engine cool: ease off the gas when the gauge climbs.";
		hint.HintDialogueBox = Make("HintBox");
		hint.HintDialogueBox.AddComponent<HintDialogueScript>();
		hint.HintDialogueText = hint.HintDialogueBox.AddComponent<Text>();
	}

	/// <summary>
	/// Every zone is active and holds the Collider that Engine.Trigger hands to the scripts on the
	/// other side.
	/// </summary>
	static GameObject Zone(string name, string tag)
	{
		GameObject zone = Make(name);
		zone.tag = tag;
		zone.AddComponent<Collider>();
		return zone;
	}
}
