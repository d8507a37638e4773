// The scenes of the game, as the engine would load them: each creates its objects with the real
// scripts and their inspector fields set. The start (Program) and the tests build scenes here.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using SelviNia;
using AssemblyCSharp;

/// <summary>
/// Handles to one level scene's objects and scripts, filled in by Scenes.Level so that Program and
/// the tests reach them directly.
/// </summary>
public class Level
{
	public GameObject canvas;
	public GameController controller;
	public checkAnswer check;
	public Inventory inventory;
	public Text addscore, inventoryText;
	public GameObject memorise, stopgame, wrong, winPanel, losePanel, pausePanel, buttonEffect;
	public Image icon;
	/// <summary>
	/// slots holds the answer slots in answer order; homes is indexed by digit 0 to 9, each home
	/// holding its piece as child 0.
	/// </summary>
	public GameObject[] slots, homes;
	public GameObject bin, hint;
	public GoogleMobileAdsManager ads;
	public solution solution;
	public StopMoment stopMoment;
	public resume resume;
}

public static class Scenes
{
	// Each level's answer, which its "gone" digits show; a win unlocks the level after it.
	public static readonly Dictionary<string, string> answers = new Dictionary<string, string> { { "level1", "372" }, { "level2", "5190" } };
	/// <summary>
	/// The level order: the selection menu makes one button per entry and NextLevel follows it;
	/// each entry needs a key in answers, which Level looks up.
	/// </summary>
	public static readonly string[] levels = { "level1", "level2" };

	/// <summary>
	/// Each of these holds what Build made the last time its scene loaded; a later load of that
	/// scene replaces the reference.
	/// </summary>
	public static MainMenu mainMenu;
	public static unlockSetting[] levelButtons;
	public static Level level;
	public static LoginPanel loginPanel;

	/// <summary>
	/// Any name other than Music, MainMenu, selectionMenu and LoginPanel is built as a level, so a
	/// name missing from answers throws KeyNotFoundException in Level.
	/// </summary>
	public static void Build (string name)
	{
		if (name == "Music") Music ();
		else if (name == "MainMenu") mainMenu = MainMenu ();
		else if (name == "selectionMenu") levelButtons = SelectionMenu ();
		else if (name == "LoginPanel") loginPanel = LoginPanel ();
		else level = Level (name);
	}

	public static MusicContinue Music ()
	{
		GameObject music = new GameObject ("Music");
		music.AddComponent<AudioSource> ();
		MusicContinue musicContinue = music.AddComponent<MusicContinue> ();
		// Three clips, 1, 2 and 1.5 long, in the order MusicContinue receives them.
		musicContinue.musicClip = new[] { Clip ("Theme", 1f), Clip ("Calm", 2f), Clip ("Tense", 1.5f) };
		return musicContinue;
	}

	public static MainMenu MainMenu ()
	{
		GameObject menu = new GameObject ("MainMenu");
		MainMenu mainMenu = menu.AddComponent<MainMenu> ();
		// The menu's DrabeRa sits on the same object as MainMenu and is handed to it as appasia.
		mainMenu.appasia = menu.AddComponent<DrabeRa> ();
		menu.AddComponent<screenmanager> ();
		SwipeMenu swipe = menu.AddComponent<SwipeMenu> ();
		swipe.minSwipeDistX = 100;
		swipe.minSwipeDistY = 100;
		swipe.Slide1 = new GameObject ("Slide1");
		swipe.Slide2 = new GameObject ("Slide2");
		return mainMenu;
	}

	// The account panel: one object with LoginPanel, its DrabeRa and the InputFields that its buttons read.
	public static LoginPanel LoginPanel ()
	{
		GameObject panel = new GameObject ("LoginPanel");
		LoginPanel loginPanel = panel.AddComponent<LoginPanel> ();
		loginPanel.drabera = panel.AddComponent<DrabeRa> ();
		// These names must match LoginPanel's field names, since SetField looks them up by name;
		// Program's buttons table reads the same names.
		foreach (string field in new[] { "loginEmail", "loginPwd", "signupEmail", "signupPwd", "displayName" })
			SetField (loginPanel, field, panel.AddComponent<InputField> ());
		return loginPanel;
	}

	public static unlockSetting[] SelectionMenu ()
	{
		List<unlockSetting> buttons = new List<unlockSetting> ();
		for (int i = 0; i < levels.Length; i++)
		{
			GameObject button = new GameObject ("Button " + levels[i]);
			button.AddComponent<Image> ();
			unlockSetting unlock = button.AddComponent<unlockSetting> ();
			unlock.key = levels[i];
			unlock.LevelName = levels[i];
			// Program later reports a button as unlocked when its Image holds a sprite.
			unlock.unlockImage = new Sprite { name = "unlocked" };
			buttons.Add (unlock);
		}
		new GameObject ("Back").AddComponent<ReturnMainMenu> ();
		return buttons.ToArray ();
	}

	public static Level Level (string name)
	{
		string answer = answers[name];
		Level level = new Level ();
		level.canvas = new GameObject ("Canvas") { tag = "canvas" };
		level.addscore = Child ("Score", level.canvas).AddComponent<Text> ();
		level.memorise = Child ("memorise", level.canvas);
		level.stopgame = Child ("STOP", level.canvas);
		level.winPanel = Child ("winPanel", level.canvas);
		level.losePanel = Child ("losePanel", level.canvas);
		level.pausePanel = Child ("pausePanel", level.canvas);
		// Both panels start hidden; Program waits for either to become active as the level's
		// outcome.
		level.winPanel.SetActive (false);
		level.losePanel.SetActive (false);
		level.wrong = Engine.Prefab ("wrong");
		// Program counts the objects carrying this tag as the pieces marked wrong.
		level.wrong.tag = "allwrong";
		level.icon = Child ("Icon", level.canvas).AddComponent<Image> ();
		level.buttonEffect = Child ("ButtonEffect", level.canvas);
		level.buttonEffect.AddComponent<AudioSource> ().clip = Clip ("click", 0.1f);

		// The digits to memorise, hidden after smallerthantime.
		for (int i = 0; i < answer.Length; i++)
			Child (answer[i].ToString (), level.canvas).tag = "gone";

		// The pieces: each digit has a home slot with its piece, which Slot copies to refill it.
		GameObject palette = Child ("Palette", level.canvas);
		// Ten homes, one per digit, so a digit character from Program indexes homes directly.
		level.homes = new GameObject[10];
		List<Transform> cubes = new List<Transform> ();
		for (int digit = 0; digit < 10; digit++)
		{
			level.homes[digit] = Child ("home" + digit, palette);
			// Homes sit 100 apart along x at y 100, so home7 is at (700, 100); each piece starts
			// at its home's position.
			level.homes[digit].transform.position = new Vector3 (100 * digit, 100, 0);
			GameObject piece = Child (digit.ToString (), level.homes[digit]);
			piece.tag = digit.ToString ();
			piece.transform.position = level.homes[digit].transform.position;
			piece.AddComponent<Image> ();
			piece.AddComponent<CanvasGroup> ();
			piece.AddComponent<Collider2D> ();
			piece.AddComponent<DragHandler> ();
			// cubes collects the home transforms, not the pieces, in digit order.
			cubes.Add (level.homes[digit].transform);
		}

		// The answer slots, each named by its digit as Slot renames a piece ("0" becomes "10").
		GameObject answerSlots = Child ("Answers", level.canvas);
		answerSlots.tag = "toptag";
		level.inventory = answerSlots.AddComponent<Inventory> ();
		level.inventoryText = Child ("InventoryText", level.canvas).AddComponent<Text> ();
		// Inventory's fields are set by reflection, since they may be private serialized fields.
		SetField (level.inventory, "slots", answerSlots.transform);
		SetField (level.inventory, "inventoryText", level.inventoryText);
		level.slots = new GameObject[answer.Length];
		for (int i = 0; i < answer.Length; i++)
		{
			// For answer "5190" the slots are named "5", "1", "9" and "10".
			level.slots[i] = Child (answer[i] == '0' ? "10" : answer[i].ToString (), answerSlots);
			// Slot i is at (150 * i, 500), so slot 2 is at (300, 500); Drag moves the mouse here
			// before the drop.
			level.slots[i].transform.position = new Vector3 (150 * i, 500, 0);
			Slot slot = level.slots[i].AddComponent<Slot> ();
			for (int digit = 0; digit < 10; digit++)
			{
				// Every slot is wired to all ten pieces and their homes, through fields obj0 to
				// obj9 and obj0slot to obj9slot.
				SetField (slot, "obj" + digit, level.homes[digit].transform.GetChild (0).gameObject);
				SetField (slot, "obj" + digit + "slot", level.homes[digit]);
			}
		}

		level.controller = level.canvas.AddComponent<GameController> ();
		level.controller.stopgame = level.stopgame;
		level.controller.wrong = level.wrong;
		level.controller.memorise = level.memorise;
		level.controller.cubes = cubes.ToArray ();
		level.controller.addscore = level.addscore;
		level.controller.biggerthantoremembertime = 10;
		level.controller.smallerthantime = 17;
		// starightcheck and totalSlot both take the answer's length, e.g. 4 for "5190".
		level.controller.starightcheck = answer.Length;
		level.check = level.canvas.AddComponent<checkAnswer> ();
		// For level1 the key is "level2"; for the last level it is "done".
		level.check.key = NextLevel (name);
		level.check.winPanel = level.winPanel;
		level.check.losePanel = level.losePanel;
		level.check.totalSlot = answer.Length;

		// The buttons and the bin, the hint area, ads, analytics and the way back.
		level.solution = Child ("CheckButton", level.canvas).AddComponent<solution> ();
		Child ("PauseCheckButton", level.canvas).AddComponent<pause> ();
		level.stopMoment = Child ("PauseButton", level.canvas).AddComponent<StopMoment> ();
		level.stopMoment.panelPause = level.pausePanel;
		level.resume = Child ("ResumeButton", level.canvas).AddComponent<resume> ();
		level.resume.panelPause = level.pausePanel;
		level.bin = Child ("Bin", level.canvas);
		level.bin.AddComponent<collider> ();
		level.hint = Child ("Hint", level.canvas);
		level.hint.AddComponent<collider1> ();
		level.hint.AddComponent<colliderout> ();
		// Ads and analytics are top-level objects, outside the canvas.
		level.ads = new GameObject ("Ads").AddComponent<GoogleMobileAdsManager> ();
		GameObject analytics = new GameObject ("Analytics");
		analytics.AddComponent<analysticManager> ().googleAnalytics = analytics.AddComponent<GoogleAnalyticsV3> ();
		new GameObject ("Back").AddComponent<ReturnMainMenu> ();
		return level;
	}

	public static string NextLevel (string name)
	{
		// An unknown name gives index -1, so the result is levels[0], "level1"; "level2" is last
		// and gives "done".
		int index = System.Array.IndexOf (levels, name);
		return index + 1 < levels.Length ? levels[index + 1] : "done";
	}

	// Sets an inspector field, public or [SerializeField], as the engine does when it loads a scene.
	public static void SetField (object target, string field, object value)
	{
		// GetField returns null for a name that no field has, so a misspelt name fails here with
		// NullReferenceException.
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (target, value);
	}

	private static GameObject Child (string name, GameObject parent)
	{
		GameObject child = new GameObject (name);
		child.transform.SetParent (parent.transform);
		return child;
	}

	private static AudioClip Clip (string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}
}
