/*
 * Builds each scene's objects when SceneManager reports it loaded. Load picks the builder by scene
 * name. Each builder creates GameObjects, sets some public fields by hand, then calls Fill so the
 * rest get fresh objects. Order matters: fields set before Fill are kept, while later wiring reads
 * objects Fill made, such as menu.menu, state.gameMenu and state.ui_journal. The fade, sound,
 * ambience and player helpers create new objects on every call.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part of the three scenes: their objects as each scene holds them, built from the game's classes with
// their public fields wired, when the stand-in loads the scene.
public static class Scenes
{
	public const string First = "Intro";

	public static void Load(Scene scene, LoadSceneMode mode)
	{
		if (scene.name == First) Intro();
		if (scene.name == "MainMenu") MainMenu();
		if (scene.name == "World1") World1();
	}

	public static intro Intro() => Add<intro>("intro");

	public static manager_mainMenu MainMenu()
	{
		new GameObject("EventSystem").AddComponent<EventSystem>();
		var menu = Add<manager_mainMenu>("manager_mainMenu");
		menu.journalPage = Objects("journalPage", 5);
		menu.map = Objects("map", 2);
		menu.fade = Fade().gameObject;
		menu.soundManager = SoundManager().gameObject;
		menu.soundManager_ambience = Ambience().gameObject;
		Fill(menu);
		// Both buttons and menu.menu came from Fill as separate objects, and this puts the buttons
		// under the menu object.
		menu.continueButton.transform.SetParent(menu.menu.transform);
		menu.newGameButton.transform.SetParent(menu.menu.transform);
		return menu;
	}

	public static manager_state World1()
	{
		new GameObject("EventSystem").AddComponent<EventSystem>();
		// A 200 by 200 box whose top face sits at y 0 (centre -0.5, height 1), so the player
		// placed at y 1 starts above it.
		var ground = new GameObject("ground").AddComponent<BoxCollider>();
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.transform.localScale = new Vector3(200, 1, 200);
		// Fade must come before Player, because Player looks the fade up by name.
		GameObject sound = SoundManager().gameObject, fadeObject = Fade().gameObject, player = Player();
		Add<manager_save>("manager_save");

		var state = Add<manager_state>("manager_state");
		state.controller = player;
		// Camera.main finds the player's camera because Player tags it MainCamera.
		state.mainCamera = Camera.main.gameObject;
		state.fade = fadeObject;
		state.fadeGlasses = Add<fadeGlasses>("fadeGlasses").gameObject;
		// The Image is put on the fadeGlasses object itself, where Fill would have made a separate
		// object.
		state.fadeGlasses.GetComponent<fadeGlasses>().fade = state.fadeGlasses.AddComponent<Image>();
		state.soundManager = sound;
		Fill(state);

		var ui = Add<manager_ui>("manager_ui");
		ui.journal_clue = Objects("journal_clue", 12);
		ui.ui_frame = Objects("ui_frame", 10);
		ui.controller = player;
		ui.fade = fadeObject;
		ui.cutsceneCamera = new GameObject("cutsceneCamera", typeof(Camera), typeof(Animation));
		ui.cutsceneCamera.SetActive(false);
		// Reuses the object Fill made for state.ui_journal, so both managers share one journal.
		ui.journal = state.ui_journal;
		ui.ui_frameBackground = new GameObject("ui_frameBackground");
		Fill(ui);

		var pause = Add<manager_pauseMenu>("manager_pauseMenu");
		pause.transform.SetParent(state.gameMenu.transform);
		pause.fade = fadeObject;
		pause.manager_soundAmbience = Ambience().gameObject;
		Fill(pause);
		// The resolution slider spans indices 0 to the resolution count minus 1, and it becomes
		// the pause menu's first selection.
		pause.resolutionSlider.maxValue = Screen.resolutions.Length - 1;
		pause.layoutSlider.maxValue = 2;
		pause.sensitivitySlider.maxValue = 3;
		state.firstSelection = pause.resolutionSlider.gameObject;

		var bar = Add<energy>("energy");
		bar.fade = fadeObject;
		bar.soundManager = sound;
		Fill(bar);

		var pickup = Add<journal>("journal");
		// A trigger box scaled to 4 by 2 by 4 around (0, 1, 10), ten units ahead of the player's
		// start.
		pickup.transform.position = new Vector3(0, 1, 10);
		pickup.transform.localScale = new Vector3(4, 2, 4);
		pickup.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		pickup.ui_button = Objects("ui_button", 3);
		foreach (var b in pickup.ui_button) b.AddComponent<Renderer>();
		// The pickup object is its own journalObject.
		pickup.journalObject = pickup.gameObject;
		pickup.ui_collected_journal = state.ui_collected_journal;
		pickup.soundManager = sound;
		return state;
	}

	// The player controller with its main camera, standing on the ground at the respawn points' start.
	public static GameObject Player()
	{
		var player = new GameObject("Player", typeof(CharacterController), typeof(FPCCharacterMotorJS), typeof(MouseLook), typeof(FPCStatusJS), typeof(respawn));
		player.transform.position = new Vector3(0, 1, 0);
		var look = player.GetComponent<MouseLook>();
		// The body turns on the mouse's x axis and the child camera on its y axis.
		look.axes = RotationFPCAxes.MouseX;
		var camera = new GameObject("Main Camera", typeof(Camera), typeof(MouseLook)) { tag = "MainCamera" };
		camera.transform.SetParent(player.transform, false);
		camera.transform.localPosition = new Vector3(0, 0.8f, 0);
		camera.GetComponent<MouseLook>().axes = RotationFPCAxes.MouseY;
		// 28 points, 10 units apart along z, with point i at (0, 1, 10i). For example, a saved
		// respawn of 3 puts the player at z 30, and point 0 matches the start.
		var points = Objects("respawnPoint", 28);
		for (int i = 0; i < points.Length; i++) points[i].transform.position = new Vector3(0, 1, i * 10);
		player.GetComponent<respawn>().respawnPoint = points.Select(p => p.transform).ToArray();
		player.GetComponent<respawn>().fade = GameObject.Find("fade");
		return player;
	}

	public static manager_sound2D SoundManager()
	{
		var sound = Add<manager_sound2D>("soundManager");
		sound.gameObject.AddComponent<AudioSource>();
		Fill(sound);
		return sound;
	}

	public static manager_soundAmbience Ambience()
	{
		var ambience = Add<manager_soundAmbience>("soundManager_ambience");
		ambience.myAudioSource = ambience.gameObject.AddComponent<AudioSource>();
		return ambience;
	}

	public static fade Fade()
	{
		var f = Add<fade>("fade");
		f.gp = f.gameObject.AddComponent<Image>();
		return f;
	}

	static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

	static GameObject[] Objects(string name, int count) => Enumerable.Range(0, count).Select(i => new GameObject(name + i)).ToArray();

	// Gives each public field still empty a plain object of its type, as the scene's UI objects and art are.
	public static void Fill(Component c)
	{
		// Only public instance fields that read null are filled, so value types and fields already
		// set are left alone. A GameObject field gets a new object named after the field, a
		// Component field gets a new object carrying that component, Material and AudioClip are
		// loaded from Resources by the field name, and any other type stays null.
		foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null))
		{
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name));
			else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, new GameObject(f.Name).AddComponent(f.FieldType));
			else if (f.FieldType == typeof(Material) || f.FieldType == typeof(AudioClip)) f.SetValue(c, Resources.Load(f.Name, f.FieldType));
		}
	}
}
