// Console host: does the Unity player's part for the scripts, on the stand-in engine in stubs/. It builds each
// scene in code, calls Start and Update, and plays the commands read from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each field below describes the one loaded level, and Load resets them together. Run drives a
/// single command through simulated frames, then Show prints the active objects.
/// </summary>
public class Program {

	/// <summary>
	/// Name of the loaded level, set by Load; the tests read it to see which scene a command
	/// sequence ended on.
	/// </summary>
	public static string level;
	/// <summary>
	/// Object that last got OnMouseEnter. A click on another object first sends it OnMouseExit.
	/// Load resets it to null so no exit goes to an object of the previous scene.
	/// </summary>
	static GameObject hovered;
	/// <summary>
	/// Objects that already got Start, so each gets it once even if it turns active later in the
	/// same scene; cleared by Load.
	/// </summary>
	static HashSet<GameObject> started = new HashSet<GameObject>();
	/// <summary>
	/// Command word mapped to its required number of space-separated parts, itself included: "pref
	/// sound 0" splits into 3 parts and passes, while "pref sound" gives 2 and prints the usage
	/// line.
	/// </summary>
	static Dictionary<string, int> words = new Dictionary<string, int> { { "click", 2 }, { "touch", 2 }, { "escape", 1 }, { "pref", 3 }, { "send", 3 } };
	/// <summary>
	/// Buttons built so far in this scene, used by Button to stack them; reset by Load.
	/// </summary>
	static int buttons;

	// placeholder art, sounds and team names
	static Texture2D normal = new Texture2D { name = "normal" }, selected = new Texture2D { name = "selected" };
	/// <summary>
	/// Ten each, named flag0..flag9 and kit0..kit9, so index i matches team i in names.
	/// </summary>
	static Texture2D[] flags = Art("flag"), kits = Art("kit");
	static string[] names = Enumerable.Range(0, 10).Select(i => "team" + i).ToArray();
	static AudioClip click = new AudioClip { name = "click" }, swipe = new AudioClip { name = "swipe" };

	// the scene's objects that buttons are handed
	static GameObject loading, setting_window, help, credit;

	/// <summary>
	/// Commands run until input ends or a script calls Application.Quit; an "android" argument
	/// anywhere switches the platform.
	/// </summary>
	public static void Main (string[] args) {
		Start(args.Contains("android"));
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	/// <summary>
	/// Clears quit so a fresh start after an earlier quit can run again; PlayerPrefs are left as
	/// they are. The levels array serves LoadLevel by index.
	/// </summary>
	public static void Start (bool android) {
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Application.levels = new[] { "mainmenu", "match", "selectyourteam", "selectyouroponents", "tournament", "moregames" };
		Application.quit = false;
		Load("mainmenu");
		Show();
	}

	/// <summary>
	/// An empty line splits to one empty word, which is not in words and gets the usage line. Every
	/// handled command ends by printing the scene.
	/// </summary>
	public static void Run (string line) {
		string[] word = line.Split(' ');
		int count;
		if (!words.TryGetValue(word[0], out count) || word.Length != count) {
			Console.WriteLine("commands: click NAME, touch NAME, escape, pref KEY VALUE, send NAME METHOD");
			return;
		}
		if (word[0] == "escape") {
			Frame(KeyCode.Escape);
		} else if (word[0] == "pref") {
			// int.Parse throws on a non-number value. No frame runs, so scripts see the new value
			// only in a later Start or Update.
			PlayerPrefs.SetInt(word[1], int.Parse(word[2]));
		} else {
			// Find sees only active objects, by name or parent/child path, so a button inside a
			// hidden window is reported as not on screen. A touch also needs a GUITexture to aim
			// at.
			GameObject target = GameObject.Find(word[1]);
			GUITexture gui = target == null ? null : target.GetComponent<GUITexture>();
			if (target == null || word[0] == "touch" && gui == null) {
				Console.WriteLine(word[1] + " is not on screen");
				return;
			}
			if (word[0] == "send") {
				// Calls the named parameterless method on each behaviour of the target, with no
				// frame and no Start pass.
				target.SendMessage(word[2]);
			} else if (word[0] == "touch") {
				// Two frames, Began then Ended, at the rectangle's centre: the third button of a
				// scene has inset (0, 120, 100, 30), so both touches land at (50, 135).
				Frame(KeyCode.None, new Touch { phase = TouchPhase.Began, position = gui.pixelInset.center });
				Frame(KeyCode.None, new Touch { phase = TouchPhase.Ended, position = gui.pixelInset.center });
			} else {
				// Enter and exit are sent only when the target changes, so repeated clicks on one
				// button send OnMouseUp alone. The frame that follows runs Update and applies any
				// level load OnMouseUp asked for.
				if (hovered != target) {
					if (hovered != null)
						hovered.SendMessage("OnMouseExit");
					target.SendMessage("OnMouseEnter");
					hovered = target;
				}
				target.SendMessage("OnMouseUp");
				Frame(KeyCode.None);
			}
		}
		Show();
	}

	/// <summary>
	/// One frame: input is set for this frame only, newly active objects start, and then every
	/// active object updates. The scene is copied first because scripts may add objects. Activity
	/// is checked per object, so one deactivated earlier in the same pass gets no Update.
	/// </summary>
	static void Frame (KeyCode key, params Touch[] touches) {
		Input.keyUp = key;
		Input.touches = touches;
		StartNew();
		foreach (GameObject g in GameObject.scene.ToList())
			if (g.activeInHierarchy)
				g.SendMessage("Update");
		Input.keyUp = KeyCode.None;
		Input.touches = new Touch[0];
		// The level is swapped only after the whole frame, so every old object finishes its
		// Update; Load clears the request.
		if (Application.levelToLoad != null)
			Load(Application.levelToLoad);
	}

	/// <summary>
	/// started.Add is false for an object already started, so an object that was inactive gets
	/// Start on the first pass that finds it active.
	/// </summary>
	static void StartNew () {
		foreach (GameObject g in GameObject.scene.ToList())
			if (g.activeInHierarchy && started.Add(g))
				g.SendMessage("Start");
	}

	/// <summary>
	/// Prints one line per active object: its name, then the GUITexture's texture name, the GUIText
	/// in quotes and the renderer's main texture name where present.
	/// </summary>
	static void Show () {
		Console.WriteLine("== " + level);
		foreach (GameObject g in GameObject.scene.Where(g => g.activeInHierarchy)) {
			GUITexture gui = g.GetComponent<GUITexture>();
			GUIText text = g.GetComponent<GUIText>();
			Console.WriteLine("  " + g.name + (gui == null ? "" : " " + gui.texture.name) + (text == null ? "" : " \"" + text.text + "\"")
				+ (g.renderer == null ? "" : " " + g.renderer.material.mainTexture.name));
		}
	}

	/// <summary>
	/// A new empty scene list leaves the old objects out of reach of Find. A name with no case
	/// builds only the inactive loading object.
	/// </summary>
	static void Load (string name) {
		level = name;
		Application.levelToLoad = null;
		GameObject.scene = new List<GameObject>();
		started.Clear();
		hovered = null;
		buttons = 0;
		// Cleared so scenes without windows hand Menu null and make Back fall back to loading,
		// never an object left from the last scene.
		setting_window = help = credit = null;
		// Made before the scene builder runs because Menu and Back hand it to every button.
		loading = new GameObject("loading") { active = false };
		switch (name) {
		case "mainmenu": MainMenu(); break;
		case "selectyourteam": SelectYourTeam(); break;
		case "selectyouroponents": Back("play", Btns.Play); Back("back", Btns.Back); break;
		case "tournament": Tournament(); break;
		case "moregames": Menu("moreapps", btns.MoreApps); Menu("back", btns.Back); Back("adsfree", Btns.Adsfree); break;
		case "match": Match(); break;
		}
		StartNew();
	}

	/// <summary>
	/// The three windows are made before any button because Menu and Back read these fields when
	/// they build a button. Each close button is a child of its window, so Find reaches it only
	/// while that window is active.
	/// </summary>
	static void MainMenu () {
		setting_window = new GameObject("setting_window") { active = false };
		help = new GameObject("help") { active = false };
		credit = new GameObject("credit") { active = false };
		GameObject menu = new GameObject("mainmenu");
		Menu("play", btns.Play, menu);
		Menu("setting", btns.Setting, menu);
		Menu("Moregames", btns.MoreGames, menu);
		Menu("Help", btns.HelpGame, menu);
		Menu("Credit", btns.Credit, menu);
		Menu("rateus", btns.Rateus, menu);
		Menu("exit", btns.Exit, menu);
		GameObject music = new GameObject("music");
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		music.AddComponent<MusicController>();
		new GameObject("ads_startaps").AddComponent<ads_startaps>();
		Back("setting_close", Btns.Setting_back, setting_window);
		new GameObject("help_close", help).AddComponent<deactivatte>().gameobject = help;
		new GameObject("credit_close", credit).AddComponent<deactivatte>().gameobject = credit;
	}

	/// <summary>
	/// The flag gets both a GUITexture and a GUIText, and the goalkeeper a Renderer, because
	/// Selector looks these up. The tournament button sits under tournament_btns, whose
	/// Newtournament script is handed that same parent.
	/// </summary>
	static void SelectYourTeam () {
		GameObject flag = new GameObject("flag");
		flag.AddComponent<GUITexture>();
		flag.AddComponent<GUIText>();
		GameObject goalkeeper = new GameObject("goalkeeper");
		goalkeeper.AddComponent<Renderer>();
		Selector("next", btn_Status.Next, flag, goalkeeper);
		Selector("previous", btn_Status.Back, flag, goalkeeper);
		Menu("quickplay", btns.QuickPlay);
		Menu("newtournament", btns.NewTournament);
		Menu("back", btns.Back);
		GameObject tournament_btns = new GameObject("tournament_btns");
		tournament_btns.AddComponent<Newtournament>().tournament_btns = tournament_btns;
		Menu("tournament", btns.Tournament, tournament_btns);
		new GameObject("ads_startaps").AddComponent<ads_startaps>();
	}

	static void Tournament () {
		// Row i+1 of players, opponents and results shares index i in each array; the check and
		// frame rows start inactive.
		matchwith1 bracket = new GameObject("bracket").AddComponent<matchwith1>();
		GameObject[] players = Row("player"), opponents = Row("opponent"), results = Row("result");
		bracket.playerflages_guitexture = players.Select(g => g.AddComponent<GUITexture>()).ToArray();
		bracket.player_team_text = players.Select(g => g.AddComponent<GUIText>()).ToArray();
		bracket.oppontflages_guitexture = opponents.Select(g => g.AddComponent<GUITexture>()).ToArray();
		bracket.oppont_team_text = opponents.Select(g => g.AddComponent<GUIText>()).ToArray();
		bracket.Status_winer = results.Select(g => g.AddComponent<GUIText>()).ToArray();
		bracket.checkBox = Row("check", false);
		bracket.frame = Row("frame", false);
		bracket.flages_texture2d = flags;
		bracket.teams_name = names;
		bracket.winner_team_name = new string[4];
		Back("play", Btns.Play);
		Back("back", Btns.Back);
	}

	static void Match () {
		Loading hidden = new GameObject("match").AddComponent<Loading>();
		hidden.Player = new GameObject("Player");
		hidden.Oponenet = new GameObject("Oponenet");
		GameObject panel = new GameObject("panel");
		new GameObject("close", panel).AddComponent<deactivatte1>().gameobject = panel;
	}

	// a button: its own screen rectangle with the normal texture, a sound and an animation
	static GUITexture Button (string name, GameObject parent) {
		GameObject button = new GameObject(name, parent);
		button.AddComponent<AudioSource>();
		button.AddComponent<Animation>();
		GUITexture gui = button.AddComponent<GUITexture>();
		gui.texture = normal;
		// The nth button of a scene gets y = 40n. A height of 30 leaves 10-pixel gaps, so button 1
		// spans y 40–70 and button 2 spans y 80–110, and no touch hits two of them.
		gui.pixelInset = new Rect(0, 40 * ++buttons, 100, 30);
		return gui;
	}

	/// <summary>
	/// The window fields hold their current values, so outside the main menu every one handed here
	/// is null.
	/// </summary>
	static void Menu (string name, btns type, GameObject parent = null) {
		GUITexture gui = Button(name, parent);
		mainmenu button = gui.gameObject.AddComponent<mainmenu>();
		button.btnsType = type;
		button.btn_gui = gui;
		button.btn_nrml_txture = normal;
		button.btn_slctr_txture = selected;
		button.click_btnsSound = click;
		button.swipeSound = swipe;
		button.loading = loading;
		button.setting_window = setting_window;
		button.creditgobj = credit;
		button.Help_obj = help;
	}

	// the back key closes Setting_window: where a scene has none, it is handed the scene's loading object
	static void Back (string name, Btns type, GameObject parent = null) {
		GUITexture gui = Button(name, parent);
		menu_play_back button = gui.gameObject.AddComponent<menu_play_back>();
		button.BtnType = type;
		button.level_guitexture = gui;
		button.level_tex2d = new[] { normal, selected };
		button.click_BtnSound = click;
		button.loading = loading;
		button.Setting_window = setting_window ?? loading;
	}

	/// <summary>
	/// The flag and goalkeeper must already carry their components; otherwise GetComponent hands
	/// null. The flags, names and kits arrays line up by team index.
	/// </summary>
	static void Selector (string name, btn_Status status, GameObject flag, GameObject goalkeeper) {
		GUITexture gui = Button(name, null);
		FlagSelector button = gui.gameObject.AddComponent<FlagSelector>();
		button.Btn_Status = status;
		button.btn_GUI = gui;
		button.normal_texture = normal;
		button.selector_texture = selected;
		button.flag_GUI = flag.GetComponent<GUITexture>();
		button.flag_texture = flags;
		button.flag_text = flag.GetComponent<GUIText>();
		button.flag_name = names;
		button.Goalkeeper = goalkeeper;
		button.uniform_Texture = kits;
		button.click_btnsSound = click;
	}

	/// <summary>
	/// The objects are named name1..name4.
	/// </summary>
	static GameObject[] Row (string name, bool active = true) {
		return Enumerable.Range(1, 4).Select(i => new GameObject(name + i) { active = active }).ToArray();
	}

	static Texture2D[] Art (string name) {
		return Enumerable.Range(0, 10).Select(i => new Texture2D { name = name + i }).ToArray();
	}
}
