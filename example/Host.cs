// The host: plays Unity's part for the game's scripts. It builds the scenes by build index as the
// editor saved them (blank placeholders for art), runs the frames, and hands typed clicks, keys
// and collisions to the scripts. Commands, one a line, each followed by one frame:
// click NAME, key Escape, wait SECONDS, touch NAME, send OBJECT METHOD [ARG], load SCENE, show, quit.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
	/// <summary>
	/// Each Host starts from a clean slate: saved prefs are wiped, the shared game state is reset,
	/// the ad settings and scene table are set, and scene 0 is requested. The closing Frame
	/// performs the load and, through Frame's own recursion, runs one more frame, so the main
	/// menu's scripts have had Start and one Update before the first command is read.
	/// </summary>
	public Host ()
	{
		//a fresh install and run
		PlayerPrefs.DeleteAll ();
		// GameManager.Instance is static, and resetValues leaves currentLevel and selectedMode as
		// they were, so a second Host in the same process keeps the last level and mode.
		GameManager.Instance.resetValues ();
		// Engine.quit is static too; it is cleared so that a quit from an earlier run in the
		// process doesn't end this one at once.
		Engine.quit = false;
		//the ad SDK's settings
		var ads = ConsoliAds.Instance;
		ads.platform = Platform.Google;
		ads.admobBanner = true;
		ads.bundleIdentifier = "com.example.planerings";
		ads.supportEmail = "support@games.example";
		ads.productName = "Plane Rings";
		ads.bundleVersion = "1.0";
		ads.gpMoreAppsURL = "https://play.google.com/store/apps/developer?id=Example+Games";
		// Scene names by build index. Application.LoadLevel("RemoveAds") finds index 6 with
		// Array.IndexOf. A name not in the table gives -1, which leaves levelToLoad at -1, so no
		// load happens. Indexes 3 to 5 load an empty scene, because Build adds nothing for them.
		Engine.scenes = new[] { "MainMenu", "TrackSelection", "GamePlay", null, null, null, "RemoveAds" };
		// Engine.Load calls this after dropping every object of the old scene, so Build only has
		// to create the new one.
		Engine.build = Build;
		Application.LoadLevel (0);
		Engine.Frame ();
	}

	static void Main ()
	{
		var host = new Host ();
		string line;
		// The loop ends at end of input or once Engine.quit is set, either by the quit command or
		// by a script calling Application.Quit.
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			host.Run (line);
	}

	public void Run (string line)
	{
		// Repeated spaces give no empty words; a blank line returns before any frame runs.
		var words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// Find returns the first object, in creation order, with that name that is active in the
		// hierarchy. Where names repeat in a scene (Back, Lock, Ring1), an object under an
		// inactive parent is skipped.
		var target = words.Length > 1 ? GameObject.Find (words [1]) : null;
		if (target == null && Array.IndexOf (new[] { "click", "touch", "send" }, words [0]) >= 0) {
			Console.WriteLine ("No active object " + (words.Length > 1 ? words [1] : ""));
			return;
		}
		switch (words [0]) {
		// A Button and an EventTrigger on the same object both fire, in that order; either one is
		// skipped while it is disabled.
		case "click":
			var button = target.GetComponent<Button> ();
			if (button != null && button.enabled)
				button.onClick.Invoke ();
			var trigger = target.GetComponent<EventTrigger> ();
			if (trigger != null && trigger.enabled)
				foreach (var entry in trigger.triggers)
					if (entry.eventID == EventTriggerType.PointerClick)
						entry.callback.Invoke ();
			break;
		case "key":
			// The key counts as pressed only during the frame Run runs at its end: scripts read
			// Engine.keys in that frame's Update, and Frame clears the set afterwards. Enum.Parse
			// is case-sensitive.
			Engine.keys.Add ((KeyCode)Enum.Parse (typeof (KeyCode), words [1]));
			break;
		case "wait":
			// Runs round(seconds / step) - 1 frames here, plus Run's closing frame. For example,
			// wait 1 gives 16 - 1 = 15 frames plus 1, which is one second of game time. Wait 0.03
			// rounds 0.48 to 0 and still runs the one closing frame. A frame that loads a scene
			// adds one more frame of its own.
			for (int i = 1; i < Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / Engine.step); i++)
				Engine.Frame ();
			break;
		case "touch":
			//a trigger hears of the plane; anything else is a collision the plane hears of
			var plane = GameObject.Find ("Plane");
			// A target without any Collider also takes the collision path. The trigger path hands
			// over the Collider that GamePlayScene puts on the plane.
			var collider = target.GetComponent<Collider> ();
			if (collider != null && collider.isTrigger)
				target.SendMessage ("OnTriggerEnter", plane.GetComponent<Collider> ());
			else
				plane.SendMessage ("OnCollisionEnter", new Collision (target));
			break;
		case "send":
			// The optional fourth word is passed as text. Engine.Call converts it to the method's
			// first parameter type with the invariant culture, so a float parameter gets 2.5 from
			// "2.5". Any words after the fourth are dropped.
			target.SendMessage (words [2], words.Length > 3 ? words [3] : null);
			break;
		case "load":
			// Only records the index; the scene is swapped at the end of the closing frame below,
			// and one frame of the new scene follows.
			Application.LoadLevel (int.Parse (words [1]));
			break;
		case "show":
			foreach (var o in Engine.objects.ToArray ())
				if (o.transform.parent == null && o.activeSelf)
					Show (o.transform, "");
			break;
		case "quit":
			// Returns before the closing frame, as the help text for an unknown command does too.
			Engine.quit = true;
			return;
		default:
			Console.WriteLine ("Commands: click NAME, key Escape, wait SECONDS, touch NAME, send OBJECT METHOD [ARG], load SCENE, show, quit");
			return;
		}
		// Each command that reaches here advances the game one frame, so scripts react before the
		// next line is read.
		Engine.Frame ();
	}

	//an active object and its active children, with texts, disabled buttons, images and playing sounds
	static void Show (Transform transform, string indent)
	{
		var o = transform.gameObject;
		var text = o.GetComponent<Text> ();
		var button = o.GetComponent<Button> ();
		var trigger = o.GetComponent<EventTrigger> ();
		var image = o.GetComponent<Image> ();
		var sound = o.GetComponent<AudioSource> ();
		// Each line is the name, then the Text in quotes and these tags: [disabled] for a disabled
		// Button or EventTrigger, the sprite name of an Image, [clear] for an Image with alpha 0,
		// and [playing] for a playing AudioSource.
		Console.WriteLine (indent + o.name + (text != null ? " \"" + text.text + "\"" : "")
			+ (button != null && !button.enabled || trigger != null && !trigger.enabled ? " [disabled]" : "")
			+ (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : "")
			+ (image != null && image.color.a == 0 ? " [clear]" : "")
			+ (sound != null && sound.isPlaying ? " [playing]" : ""));
		// Children print in the order they were parented, each two spaces deeper; inactive ones
		// are left out along with everything under them.
		for (int i = 0; i < transform.childCount; i++)
			if (transform.GetChild (i).gameObject.activeSelf)
				Show (transform.GetChild (i), indent + "  ");
	}

	/// <summary>
	/// Only indexes 0, 1, 2 and 6 build anything.
	/// </summary>
	static void Build (int level)
	{
		if (level == 0)
			MainMenuScene ();
		if (level == 1)
			TrackSelectionScene ();
		if (level == 2)
			GamePlayScene ();
		if (level == 6)
			Add<SoomlaFoo> ("Store").purchaseIDs = new[] { "com.example.planerings.remove_ads", "com.example.planerings.donate" };
	}

	/// <summary>
	/// Activity is stored per object. An object made active under an inactive parent still fails
	/// activeInHierarchy, so Find can't reach it until the parent is activated.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject (name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.SetActive (active);
		return o;
	}

	static T Add<T> (string name, GameObject parent = null) where T : Component
	{
		// AddComponent copies the object's name onto the component, so both carry the given name.
		return Obj (name, parent).AddComponent<T> ();
	}

	//a button wired as the inspector wires it: a target, a method name and its argument
	static Button Btn (string name, GameObject parent, Component target, string method, object argument = null)
	{
		var button = Add<Button> (name, parent);
		button.onClick.AddPersistentListener (target, method, argument);
		return button;
	}

	static GameObject Dialog (string name, Component target, params string[] buttons)
	{
		var dialog = Obj (name);
		// The strings are read as name, method pairs; each button becomes a child of the dialog,
		// which is created active.
		for (int i = 0; i < buttons.Length; i += 2)
			Btn (buttons [i], dialog, target, buttons [i + 1]);
		return dialog;
	}

	static void MainMenuScene ()
	{
		Add<LockInApps> ("LockInApps");
		Add<AudioSource> ("mainmenu_play_button");
		Add<AudioSource> ("btnSound");
		var menu = Add<MainMenu> ("MainMenu");
		var play = Btn ("Play", menu.gameObject, menu, "playBtn").gameObject.AddComponent<ScaleEffect> ();
		play.axis = "x";
		play.scaleVal = 1.1f;
		Btn ("Help", menu.gameObject, menu, "helpButton");
		Btn ("RateUs", menu.gameObject, menu, "rateUs");
		Btn ("MoreGames", menu.gameObject, menu, "moreGamesButtonPressed");
		Btn ("RemoveAds", menu.gameObject, menu, "removeAdsButtonPressed");
		Btn ("Restore", menu.gameObject, menu, "restoreButtonPressed");
		menu.exitDialog = Dialog ("ExitDialog", menu, "ExitYes", "exitYes", "ExitNo", "exitNo");
		menu.helpScreen = Obj ("HelpScreen");
		Btn ("CloseHelp", menu.helpScreen, menu, "cancelHelp");
		menu.rateDialog = Dialog ("RatingDialog", menu, "Rate", "rateYes", "Later", "rateLater", "No", "rateNo");
		menu.rateDialog.AddComponent<Rating> ();
		var levels = Add<LevelSelection> ("LevelSelection");
		menu.levelSelection = levels.gameObject;
		levels.gameObject.AddComponent<AudioSource> ();
		levels.mainMenu = menu.gameObject;
		levels.lockSprite = new Sprite { name = "lock" };
		// Button Level i calls the method of the same name and is selectionButtons[i - 1]; each
		// button has a child Lock image.
		for (int i = 1; i <= 6; i++) {
			levels.selectionButtons.Add (Btn ("Level" + i, levels.gameObject, levels, "Level" + i));
			Add<Image> ("Lock", levels.selectionButtons [i - 1].gameObject);
		}
		Btn ("Back", levels.gameObject, levels, "backButtn");
	}

	static void TrackSelectionScene ()
	{
		var selection = Add<SelectionScript> ("SelectionScript");
		Obj ("Background");
		for (int i = 1; i <= 6; i++) {
			// All six track buttons call TrackBtnUp and are told apart by the int argument 1 to 6.
			// No conversion happens, since Engine.Call converts only text.
			selection.selectionButtons.Add (Btn ("Track" + i, null, selection, "TrackBtnUp", i));
			Obj ("Lock", selection.selectionButtons [i - 1].gameObject);
		}
		Btn ("Back", null, selection, "BackButton");
	}

	static void GamePlayScene ()
	{
		Add<AudioSource> ("mainmenu_play_button");
		Add<AudioSource> ("gameplay_level_complete");
		Add<AudioSource> ("gameplay_level_fail");
		//plays on awake
		Add<AudioSource> ("gameplay_plane_engineidle").Play ();
		var logic = Add<GameLogic> ("GameLogic");
		Add<CheckLanding> ("Plane").gameObject.AddComponent<Collider> ();
		logic.minimap = Obj ("Minimap");
		Btn ("Pause", null, logic, "PauseBtn");
		Btn ("Info", null, logic, "InfoBtn");
		Btn ("Help", null, logic, "HelpBtn");
		// The help screen is itself a button whose click calls hideHelpImage. It starts inactive,
		// so Find can't reach it until a script activates it.
		logic.helpScreen = Btn ("HelpScreen", null, logic, "hideHelpImage").gameObject;
		logic.helpScreen.SetActive (false);
		logic.pauseDialog = Dialog ("PauseDialog", logic, "Resume", "ResumeBtn", "Restart", "RestartBtn", "MainMenu", "MainMenuBtn");
		logic.levelCompleteDialog = Dialog ("LevelCompleteDialog", logic, "NextLevel", "NextLevelBtn", "Restart", "RestartBtn", "MainMenu", "MainMenuBtn");
		logic.gameOverDialog = Dialog ("GameOverDialog", logic, "Restart", "RestartBtn", "MainMenu", "MainMenuBtn");
		logic.helpDialog = Dialog ("HelpDialog", logic, "CancelHelp", "CancelHelpBtn");
		logic.infoDialog = Dialog ("InfoDialog", logic, "CancelInfo", "CancelInfoBtn");
		logic.infoDialog.SetActive (false);
		// Each of the six level roots starts inactive and holds Ring1 to Ring3 (trigger collider,
		// sound, rotation, minimap marker) and a solid Road. Once a script activates one root,
		// touch Ring1 reaches that level's ring, because Find skips the rings under the inactive
		// roots.
		var levels = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			levels [i] = Obj ("Level" + (i + 1), null, false);
			for (int r = 1; r <= 3; r++) {
				var ring = Add<CheckRingsCrossing> ("Ring" + r, levels [i]).gameObject;
				ring.AddComponent<AudioSource> ();
				ring.AddComponent<Collider> ().isTrigger = true;
				ring.AddComponent<Rotate> ().time = 4;
				Add<bl_MiniMapItem> ("RingMarker", ring);
			}
			Add<Collider> ("Road", levels [i]);
		}
		logic.level1Obj = levels [0];
		logic.level2Obj = levels [1];
		logic.level3Obj = levels [2];
		logic.level4Obj = levels [3];
		logic.level5Obj = levels [4];
		logic.level6Obj = levels [5];
		var timer = Add<Timer> ("Timer");
		timer.timeBg = Obj ("TimeBg", timer.gameObject);
		timer.timerText = Add<Text> ("TimerText", timer.timeBg);
		var hints = Add<tutorial> ("tutorial");
		hints.buttons = new GameObject[3];
		hints.tutPopups = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// The hint buttons are EventTriggers with a PointerClick entry rather than Buttons, so
			// click reaches onButtonUp through the trigger branch of Run.
			var trigger = Add<EventTrigger> ("HintButton" + (i + 1), hints.gameObject);
			var click = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
			click.callback.AddPersistentListener (hints, "onButtonUp");
			trigger.triggers.Add (click);
			hints.buttons [i] = trigger.gameObject;
			// The RectTransform type becomes the popup's transform in the GameObject constructor;
			// the popups have no parent and start inactive.
			hints.tutPopups [i] = new GameObject ("HintPopup" + (i + 1), typeof (RectTransform));
			hints.tutPopups [i].SetActive (false);
		}
	}
}
