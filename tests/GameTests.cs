/*
 * Drives the built scenes through Program.Command with the same lines a user types, then checks
 * objects, prefs and engine statics after the frames those lines ran. Begin clears prefs and the
 * throttle, queues a scene and runs one frame, which destroys the old objects, builds the new
 * scene and runs Awake and Start. Engine, Time, AudioListener and Application keep static state
 * between tests, so parallel runs are switched off and each test starts from its own load. Times
 * are seconds of 0.02 s frames, and every command adds one frame of its own.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads a scene of the start from cleared prefs and drives it with the start's commands.</summary>
public class GameTests
{
	/// <summary>
	/// PlayerPrefs reads its file on first use and DeleteAll clears only memory; the file changes
	/// only when Save runs. The throttle is zeroed because an axis holds across commands and tests.
	/// </summary>
	static void Begin(int scene, params (string key, int value)[] prefs)
	{
		PlayerPrefs.DeleteAll();
		foreach ((string key, int value) in prefs)
		{
			PlayerPrefs.SetInt(key, value);
		}
		Input.SetAxis("Vertical", 0);
		Application.LoadLevel(scene);
		// One frame: it builds the scene, runs Awake, then Start and one Update.
		Run("wait 0.02");
	}

	static void Level(int level, params (string key, int value)[] prefs)
	{
		// Level n is build index 2 + n, so Level(3) loads scene 5 with level = 3 and sound = 1;
		// these are set after the caller's prefs and override them.
		Begin(2 + level, prefs.Append(("level", level)).Append(("sound", 1)).ToArray());
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			// Answers are dropped, so a command that can't be read fails only through a later
			// assertion.
			Program.Command(command);
		}
	}

	static bool Active(string name)
	{
		// Find matches active objects only, so this is false for hidden and destroyed ones.
		return GameObject.Find(name) != null;
	}

	static T Get<T>(string name)
	{
		// Throws on an inactive object, since Find then returns null.
		return GameObject.Find(name).GetComponent<T>();
	}

	[Fact]
	public void Splash_MovesItsSliderWithTheLoad_AndGoesOnceTheMenuHasLoaded()
	{
		Begin(0);
		// Taken before the load: once the menu replaces the splash, Find no longer reaches this
		// slider.
		Slider slider = Get<Slider>("Splash");
		Assert.Equal(0, slider.value);
		// The next frame builds the queued menu scene.
		Run("wait 0.02");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, slider.value);
		Assert.False(Active("Splash"));
		Assert.True(Active("MainMenuPanel"));
	}

	[Fact]
	public void MainMenu_TogglesSound_OpensAndClosesTheExitBox_QuitsAndPlays()
	{
		Begin(1);
		// On cleared prefs the menu is expected to mark the first run and set Removeads to 0.
		Assert.Equal(1, PlayerPrefs.GetInt("first"));
		Assert.Equal(0, PlayerPrefs.GetInt("Removeads"));
		Run("click Sound");
		Assert.True(AudioListener.pause);
		Assert.True(Active("soundOn"));
		Assert.False(Active("soundOff"));
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Run("click Sound");
		Assert.False(AudioListener.pause);
		Assert.True(Active("soundOff"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Run("key Escape");
		Assert.True(Active("Exit_box"));
		Assert.False(Active("MainMenuPanel"));
		Run("key Escape");
		Assert.False(Active("Exit_box"));
		Run("key Escape", "click ExitNo");
		Assert.False(Active("Exit_box"));
		Assert.True(Active("MainMenuPanel"));
		Run("click ExitYes");
		Assert.True(Application.hasQuit);
		// Left set, it would stop every later command's frames.
		Application.hasQuit = false;
		Run("click Play");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void MainMenu_WritesRemoveadsOnFirstRunOnly()
	{
		// With first already set, the stored Removeads is expected to be kept.
		Begin(1, ("first", 1), ("Removeads", 1));
		Assert.Equal(1, PlayerPrefs.GetInt("Removeads"));
	}

	[Fact]
	public void LevelSelector_FirstRunUnlocksLevel1_IgnoresALockedLevel_AndLoadsTheChosenOne()
	{
		Begin(2);
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.False(Active("Lock1"));
		Assert.True(Active("Lock2"));
		Assert.True(Get<Button>("Button1").interactable);
		Assert.False(Get<Button>("Button2").interactable);
		Assert.True(Active("panel1"));
		// Level 2 is still locked, so the click is expected to change nothing.
		Run("click Goto_Level_X 2");
		Assert.False(Active("HelpDialogue"));
		Assert.Equal(0, PlayerPrefs.GetInt("level"));
		Run("click Goto_Level_X 1");
		Assert.True(Active("HelpDialogue"));
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Run("click GotoNextScene");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelector_ShowsPanel2FirstFromSevenUnlocked_AndChangePanelFlips()
	{
		Begin(2, ("UnlockedLevel", 7));
		Assert.False(Active("Lock7"));
		Assert.True(Active("Lock8"));
		Assert.True(Active("panel2"));
		Assert.False(Active("panel1"));
		Run("click ChangePanel");
		Assert.True(Active("panel1"));
		Assert.False(Active("panel2"));
		Run("click ChangePanel");
		Assert.True(Active("panel2"));
	}

	[Fact]
	public void LevelSelector_EscapeReloadsWithHelpOpen_ElseGoesBackToTheMenu()
	{
		Begin(2);
		// The Escape frame only queues the reload; the wait runs the frame that builds it.
		Run("click Goto_Level_X 1", "key Escape", "wait 0.02");
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(Active("HelpDialogue"));
		Assert.True(Active("panel1"));
		Run("key Escape", "wait 0.02");
		Assert.Equal(1, Application.loadedLevel);
		Begin(2);
		Run("click BackToMenu");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LevelSetUp_KeepsOnlyTheChosenLevelAndItsPlayer()
	{
		Level(3);
		GameObject player = Assert.Single(Engine.Objects, o => o.activeSelf && o.tag == "Player");
		Assert.Equal("Player3", player.name);
		Assert.Equal("LevelObjects3", Assert.Single(Engine.Objects, o => o.activeSelf && o.name.StartsWith("LevelObjects")).name);
		GamePlayController play = Get<GamePlayController>("GameMode");
		Assert.True(play.enabled);
		Assert.Same(player, play.MainPlayer);
	}

	[Fact]
	public void Driving_ShowsSpeedAndHeat_WarnsFrom80_AndOverheatingEndsTheGame()
	{
		Level(1);
		// With car's constants, speed climbs 10 per second toward 60, about 50 after 5 s, and heat
		// rises 2 per second to about 10.
		Run("gas 1", "wait 5");
		Assert.InRange(int.Parse(Get<Text>("SpeedDial").text), 40, 60);
		Assert.InRange(Get<Slider>("TemperatureSlider").value, 5, 15);
		// About 39 s in, heat is near 78, under the warning; near 41 s it passes 80.
		Run("wait 34");
		Assert.False(Get<AudioSource>("Player1").enabled);
		Run("wait 2");
		Assert.True(Get<AudioSource>("Player1").enabled);
		// Heat reaches the cap of 100 at 50 s and the sound is off again; about 3 s later the
		// game-over dialog shows.
		Run("wait 10");
		Assert.Equal(100, Get<Slider>("TemperatureSlider").value);
		Assert.False(Get<AudioSource>("Player1").enabled);
		Run("wait 3");
		Assert.True(Active("GameOverDialogue"));
	}

	[Fact]
	public void Dialogs_PauseResumeRetryAndSceneButtons()
	{
		Level(1);
		Run("key Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.True(Active("pauseMenu"));
		Assert.False(Active("pause_btn"));
		Run("click OnResume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.False(Active("pauseMenu"));
		Assert.True(Active("pause_btn"));
		GameObject canvas = GameObject.Find("Canvas");
		Run("click OnRetry");
		Assert.Equal(3, Application.loadedLevel);
		// A new Canvas shows the scene was rebuilt, not just unpaused.
		Assert.NotSame(canvas, GameObject.Find("Canvas"));
		Run("click OnLevelChange");
		Assert.Equal(2, Application.loadedLevel);
		// OnLevelChange left the level, so a new one is loaded for OnMainMenu.
		Level(1);
		Run("click OnMainMenu");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Zones_GoalCompletesTheLevelAfterASecond_FallEndsItAfterThree()
	{
		Level(1, ("UnlockedLevel", 1));
		// The 0.9 and 1.1 s checks bracket a completion about 1 s after entering.
		Run("enter Goal", "wait 0.9");
		Assert.False(Active("LevelCompleteDialogue"));
		Run("wait 0.2");
		Assert.True(Active("LevelCompleteDialogue"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
		// The raised unlock is also expected in the file, so completion must have saved.
		Assert.Contains("UnlockedLevel=2", File.ReadAllLines("PlayerPrefs.txt"));
		Level(1);
		Run("enter Fall", "wait 2.9");
		Assert.False(Active("GameOverDialogue"));
		Assert.False(Active("GamePlayGraphics"));
		Run("wait 0.2");
		Assert.True(Active("GameOverDialogue"));
	}

	[Fact]
	public void LevelComplete_OnlyRaisesTheUnlock_AndNeverPastTen()
	{
		// An unlock above the finished level stays as it is, and level 10 does not raise it to 11.
		Level(1, ("UnlockedLevel", 5));
		Run("enter Goal", "wait 1.1");
		Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevel"));
		Level(10, ("UnlockedLevel", 10));
		Run("enter Goal", "wait 1.1");
		Assert.Equal(10, PlayerPrefs.GetInt("UnlockedLevel"));
	}

	[Fact]
	public void EndDialogs_KeepTheGameStoppedOnEscape_AndGameOverIsNotShownAfterCompletion()
	{
		Level(1);
		// Both zones are entered, yet only the completion dialog is expected.
		Run("enter Goal", "enter Fall", "wait 1.1");
		Assert.True(Active("LevelCompleteDialogue"));
		// Two Escapes must not restart time or bring the gameplay graphics back.
		Run("key Escape", "key Escape", "wait 3");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Active("GamePlayGraphics"));
		Assert.False(Active("GameOverDialogue"));
		Level(1);
		Run("enter Fall", "wait 3.1", "key Escape", "key Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Active("GamePlayGraphics"));
	}

	[Fact]
	public void Pause_HoldsAPendingInvoke()
	{
		Level(1);
		// Pausing sets timeScale to 0, which stops the engine's clock, so the completion queued by
		// Goal is not due after 2 s; once resumed, about 1.1 s more brings it.
		Run("enter Goal", "key Escape", "wait 2");
		Assert.False(Active("LevelCompleteDialogue"));
		Run("key Escape", "wait 1.1");
		Assert.True(Active("LevelCompleteDialogue"));
	}

	[Fact]
	public void Gate_OpensWithItsSoundWhenThePlayerEnters_AndClosesWhenItLeaves()
	{
		Level(1);
		Run("enter Gate");
		// One play, with a 0.5 s delay, as the AudioSource records it.
		Assert.True(Get<Animator>("Gate").GetBool("OpenGate"));
		Assert.EndsWith("played 1x after 0.5 s", Get<AudioSource>("Gate").ToString());
		Run("exit Gate");
		Assert.False(Get<Animator>("Gate").GetBool("OpenGate"));
	}

	[Fact]
	public void Hint_ShowsItsTextForThreeAndAHalfSeconds_AndDeactivateThisClosesIt()
	{
		Level(1);
		Assert.False(Active("HintBox"));
		// The box is expected to show the hint's text by 3.3 s and to close before 3.6 s.
		Run("enter Hint", "wait 3.3");
		Assert.Equal(Get<HintScript>("Hint").HintTexture, Get<Text>("HintBox").text);
		Run("wait 0.3");
		Assert.False(Active("HintBox"));
		Level(1);
		Run("enter Hint", "click DeactivateThis");
		Assert.False(Active("HintBox"));
	}

	[Fact]
	public void Hint_ShowsAgainOnlyAfter30Seconds()
	{
		Level(1);
		// Counting each command's frame, about 29.4 s after the first entry the hint stays shut;
		// after about 30.1 s it opens again.
		Run("enter Hint", "wait 3.6", "exit Hint", "wait 25.7", "enter Hint");
		Assert.False(Active("HintBox"));
		Run("exit Hint", "wait 0.7", "enter Hint");
		Assert.True(Active("HintBox"));
	}

	[Fact]
	public void Tyres_SplashAboveSpeed1_MudSticksAfterHalfASecond_WaterWashesIt()
	{
		Level(1);
		Renderer tyre = Get<Renderer>("Player1");
		// Entered at standstill, so no splash yet.
		Run("enter Mud");
		Assert.False(Active("MudSplash1"));
		Run("gas 1", "wait 0.4");
		Assert.True(Active("MudSplash1"));
		// The splash shows first; the tyre turns muddy about half a second in.
		Assert.Equal("PlainTyre", tyre.materials[1].name);
		Run("wait 0.1");
		Assert.Equal("MuddyTyre", tyre.materials[1].name);
		Run("exit Mud", "enter Water");
		Assert.False(Active("MudSplash1"));
		Assert.True(Active("WaterSplash1"));
		Run("wait 1.4");
		Assert.Equal("MuddyTyre", tyre.materials[1].name);
		Run("wait 0.2");
		Assert.Equal("PlainTyre", tyre.materials[1].name);
	}

	static float HeatAfter(params string[] commands)
	{
		// Each call reloads level 1, and car.Start zeroes the static temperature, so runs don't
		// add up.
		Level(1);
		Run(commands);
		Run("gas 1", "wait 5");
		return car.VehicleTemperature;
	}

	[Fact]
	public void WetGround_ChangesTheTorqueOnce_WithoutStacking_AndBackOnLeaving()
	{
		float dry = HeatAfter();
		// With car's constants, wet torque 0.5 doubles the heat rate from 2 to 4 per second.
		float wet = HeatAfter("enter Water");
		Assert.True(wet > dry);
		// A second wet zone must leave the heat as water alone set it, and leaving mud must bring
		// back the dry value.
		Assert.Equal(wet, HeatAfter("enter Water", "enter Mud"));
		Assert.Equal(dry, HeatAfter("enter Mud", "exit Mud"));
	}

	[Fact]
	public void Fade_ClearsOverAboutFiveSeconds_ThenResumesAudioOnlyWithSoundOn()
	{
		Level(1);
		// The fade starts opaque with audio paused.
		Assert.Equal(1, GUI.color.a);
		Assert.True(AudioListener.pause);
		Run("wait 2.75");
		Assert.InRange(GUI.color.a, 0.4f, 0.6f);
		Assert.True(AudioListener.pause);
		Run("wait 2.6");
		Assert.False(AudioListener.pause);
		// Without sound = 1 the audio is expected to stay paused after the fade.
		Begin(3, ("level", 1));
		Run("wait 6");
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void TypedText_AddsOneCharacterEveryTenthOfASecond()
	{
		Begin(2);
		// With the click's frame this is 0.46 s, room for five characters at one per 0.1 s.
		Run("click Goto_Level_X 1", "wait 0.44");
		string typed = Get<autotest>("HelpDialogue").autostring;
		Assert.Equal(typed.Substring(0, 5), Get<Text>("HelpDialogue").text);
		Run("wait 4");
		Assert.Equal(typed, Get<Text>("HelpDialogue").text);
	}
}
