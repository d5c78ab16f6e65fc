using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Start, menus, settings, save, player and game state.
public class StartMenuStateTests : GameTest
{
	/// <summary>
	/// Before a load lands this reads "" in these tests, so a test checks "" just before a load is
	/// due and the scene name just after, which pins the load to that window.
	/// </summary>
	static string SceneName => SceneManager.GetActiveScene().name;
	static T Of<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static void Prefs(params (string key, int value)[] prefs) { foreach (var (k, v) in prefs) PlayerPrefs.SetInt(k, v); }
	/// <summary>
	/// Gives the name of the last clip played with PlayOneShot, or null when the object played
	/// none.
	/// </summary>
	static string Heard(GameObject sound) => sound.GetComponent<AudioSource>().lastOneShot?.name;
	/// <summary>
	/// The player's CharacterController, passed as the collider of the faked trigger messages.
	/// </summary>
	static Collider Body(manager_state s) => s.controller.GetComponent<CharacterController>();
	/// <summary>
	/// The true argument includes inactive children. The menu is looked up even before Cancel opens
	/// it, when gameMenu is still inactive.
	/// </summary>
	static manager_pauseMenu Pause(manager_state s) => s.gameMenu.GetComponentsInChildren<manager_pauseMenu>(true)[0];
	static Vector3 At(manager_state s) => s.controller.transform.position;

	// World1 with the settings the intro writes and a saved checkpoint, unless the test saved others.
	static manager_state World()
	{
		// Fills in only the keys the test left unset: checkpoint and resolution as ints of 1,
		// sensitivity and volume as floats of 1. A test that stores its own value, such as
		// checkpoint 0 in the cutscene test, keeps that value.
		foreach (var k in new[] { "checkpoint", "resolution", "sensitivity", "volume" })
			if (!PlayerPrefs.HasKey(k)) { if (k == "sensitivity" || k == "volume") PlayerPrefs.SetFloat(k, 1f); else PlayerPrefs.SetInt(k, 1); }
		var state = Scenes.World1();
		// One frame lets the new objects run once before the test reads them.
		Host.Frame();
		return state;
	}

	static manager_mainMenu MenuShown()
	{
		var menu = Scenes.MainMenu();
		// 10.1 s is 7.9 + 1 + 1.2, the point by which the main-menu test sees the menu shown.
		Wait(10.1f);
		return menu;
	}

	[Fact]
	public void Intro_writes_default_settings_applies_resolution_then_loads_MainMenu()
	{
		Scenes.Intro();
		// Asserts the first-run defaults, then the 1920-wide fullscreen mode of resolution index
		// 2.
		Host.Frame();
		Assert.Equal((2, 1, 1, 1, 1), (PlayerPrefs.GetInt("resolution"), PlayerPrefs.GetInt("fullscreen"), PlayerPrefs.GetInt("vsync"), PlayerPrefs.GetInt("shadows"), PlayerPrefs.GetInt("firstRun")));
		Assert.Equal((1f, 1f), (PlayerPrefs.GetFloat("sensitivity"), PlayerPrefs.GetFloat("volume")));
		Assert.Equal((1920, true), (Screen.width, Screen.fullScreen));
		// The MainMenu load is due between about 0.9 and 1.1 s after the first frame.
		Wait(0.9f);
		Assert.Equal("", SceneName);
		Wait(0.2f);
		Assert.Equal("MainMenu", SceneName);
	}

	/// <summary>
	/// With firstRun saved, the defaults are not rewritten: sensitivity keeps 2 and fullscreen 0
	/// gives a window. The resolution index picks a display mode: 0 gives the smallest width, 800.
	/// Index 5, past the three modes, still gives the widest, 1920.
	/// </summary>
	[Theory, InlineData(0, 800), InlineData(5, 1920)]
	public void Intro_on_a_later_run_keeps_the_saved_settings(int resolution, int width)
	{
		Prefs(("firstRun", 1), ("resolution", resolution), ("fullscreen", 0));
		PlayerPrefs.SetFloat("sensitivity", 2f);
		Scenes.Intro();
		Host.Frame();
		Assert.Equal((resolution, 2f), (PlayerPrefs.GetInt("resolution"), PlayerPrefs.GetFloat("sensitivity")));
		Assert.Equal((width, false), (Screen.width, Screen.fullScreen));
		Wait(1.1f);
		Assert.Equal("MainMenu", SceneName);
	}

	/// <summary>
	/// At checkpoint 0 only New Game is offered and selected. At checkpoint 2 Continue is shown and
	/// selected. The language index chooses which of the two map objects is active.
	/// </summary>
	[Theory]
	[InlineData(0, 0, "newGameButton")]
	[InlineData(2, 1, "continueButton")]
	public void Main_menu_fades_logo_in_then_shows_menu_selecting_Continue_only_with_a_checkpoint(int checkpoint, int language, string selected)
	{
		Prefs(("checkpoint", checkpoint), ("language", language));
		var menu = Scenes.MainMenu();
		// Timeline traced: the logo alpha is still 0 at 7.9 s and above 0.3 at 8.9 s. The menu is
		// still hidden then and shown by 10.1 s.
		Wait(7.9f);
		Assert.Equal(0f, menu.logo.color.a);
		Wait(1f);
		Assert.True(menu.logo.color.a > 0.3f);
		Assert.False(menu.menu.activeSelf);
		Wait(1.2f);
		Assert.True(menu.menu.activeSelf);
		Assert.Equal(checkpoint > 0, menu.continueButton.activeSelf);
		Assert.Equal(selected, EventSystem.current.currentSelectedGameObject.name);
		Assert.True(menu.map[language].activeSelf);
		Assert.False(menu.map[1 - language].activeSelf);
	}

	[Fact]
	public void New_game_pages_through_journal_and_controls_then_resets_progress_and_loads_World1()
	{
		// Progress keys are filled with nonzero values so the reset at the end can be seen.
		// gardenSphereLocation ends at 1, not 0.
		Prefs(("checkpoint", 5), ("respawn", 20), ("gotGlasses", 1), ("Trial10", 1), ("gardenSphereLocation", 3));
		PlayerPrefs.SetFloat("energyRecoveryBonus", 0.3f);
		var menu = MenuShown();
		menu.NewGameButton();
		// 1.9 s after New Game the menu is gone and journal page 1 is open with the journal sound.
		Wait(1.9f);
		Assert.False(menu.menu.activeSelf);
		Assert.True(menu.journal.activeSelf && menu.journalPage[1].activeSelf);
		Assert.Equal("journal", Heard(menu.soundManager));
		// Each Interact followed by 0.7 s turns to the next page and hides the one before, from
		// page 2 up to page 4.
		for (int page = 2; page <= 4; page++)
		{
			Tap("Interact");
			Wait(0.7f);
			Assert.True(menu.journalPage[page].activeSelf);
			Assert.False(menu.journalPage[page - 1].activeSelf);
		}
		// Interact on page 4 closes the journal and shows the controls within 0.3 s. The next
		// Interact resets progress within 3 s, and World1 loads 0.3 s after that.
		Tap("Interact");
		Wait(0.3f);
		Assert.False(menu.journal.activeSelf);
		Assert.True(menu.controls.activeSelf);
		Tap("Interact");
		Wait(3f);
		Assert.False(menu.controls.activeSelf);
		Assert.Equal(new[] { 0, 0, 0, 0, 1 }, new[] { "checkpoint", "respawn", "gotGlasses", "Trial10", "gardenSphereLocation" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(0f, PlayerPrefs.GetFloat("energyRecoveryBonus"));
		Assert.Equal("", SceneName);
		Wait(0.3f);
		Assert.Equal("World1", SceneName);
	}

	[Fact]
	public void Back_turns_pages_back_and_on_page_one_returns_to_the_menu()
	{
		var menu = MenuShown();
		menu.NewGameButton();
		Wait(1.9f);
		// These two taps come in successive frames with no wait between them. The index ends at 2,
		// not 3, so the second tap is not counted while the first turn is under way.
		Tap("Interact");
		Tap("Interact");
		Wait(0.7f);
		Assert.Equal(2, menu.newGame_journalPage);
		// Three more turns reach pages 3 and 4 and then the controls screen.
		for (int i = 0; i < 3; i++) { Tap("Interact"); Wait(0.7f); }
		Assert.True(menu.controls.activeSelf);
		// Back from the controls shows page 4 again within 1.1 s. Each later Back steps one page
		// down.
		Tap("Back");
		Wait(1.1f);
		Assert.False(menu.controls.activeSelf);
		Assert.True(menu.journalPage[4].activeSelf);
		for (int page = 3; page >= 1; page--)
		{
			Tap("Back");
			Wait(0.7f);
			Assert.True(menu.journalPage[page].activeSelf);
			Assert.False(menu.journalPage[page + 1].activeSelf);
		}
		// Back on page 1 sets the page index to 0 and returns to the menu with New Game selected.
		Tap("Back");
		Wait(0.9f);
		Assert.Equal(0, menu.newGame_journalPage);
		Assert.False(menu.journal.activeSelf);
		Assert.True(menu.menu.activeSelf);
		Assert.Equal("newGameButton", EventSystem.current.currentSelectedGameObject.name);
	}

	/// <summary>
	/// Respawn numbers map to scenes by range: 14 gives World1, 15 Portal1, 16 and 17 World2, 18
	/// Portal2, 19 to 26 World3 and 27 Portal3.
	/// </summary>
	[Theory]
	[InlineData(14, "World1")]
	[InlineData(15, "Portal1")]
	[InlineData(16, "World2")]
	[InlineData(17, "World2")]
	[InlineData(18, "Portal2")]
	[InlineData(19, "World3")]
	[InlineData(26, "World3")]
	[InlineData(27, "Portal3")]
	public void Continue_loads_the_scene_of_the_saved_respawn(int respawn, string scene)
	{
		Prefs(("checkpoint", 3), ("respawn", respawn));
		var menu = MenuShown();
		var loaded = new System.Collections.Generic.List<string>();
		// The sceneLoaded handler records each load by name. The list is still empty at 1.9 s and
		// holds exactly the one scene at 2.1 s.
		SceneManager.sceneLoaded += (s, mode) => loaded.Add(s.name);
		menu.ContinueButton();
		Wait(1.9f);
		Assert.False(menu.menu.activeSelf);
		Assert.Empty(loaded);
		Wait(0.2f);
		Assert.Equal(new[] { scene }, loaded);
	}

	[Fact]
	public void Continued_world_starts_the_player_at_the_saved_respawn_point()
	{
		Prefs(("respawn", 3));
		// Respawn point 3 places the player at z = 30 in the world Scenes builds. The
		// freezing-water test checks the same point.
		Assert.Equal(30f, At(World()).z, 2);
	}

	[Fact]
	public void Quit_from_main_menu_and_from_pause_menu_ends_the_program()
	{
		MenuShown().QuitButton();
		Wait(1f);
		Assert.True(Host.quit);
		// Host.Reset, the call GameTest's constructor makes before every test, starts the second
		// half over. Only Quit from the pause menu can then set the flag again.
		Host.Reset();
		var state = World();
		Tap("Cancel");
		Pause(state).Quit();
		Wait(1f);
		Assert.True(Host.quit);
	}

	[Fact]
	public void Cancel_opens_pause_menu_with_collected_items_and_Menu_returns_to_MainMenu()
	{
		Prefs(("gotGlasses", 1), ("gotPowerUp1", 1));
		PlayerPrefs.SetFloat("energyRecoveryBonus", 0.1f);
		var state = World();
		// Fetched before Cancel, while the menu is still inactive, which Pause allows.
		var pause = Pause(state);
		Tap("Cancel");
		Host.Frame();
		// State 7 is the pause state. The resolution slider is selected, and both player movement
		// and mouse look are switched off.
		Assert.Equal(7, manager_state.gameState);
		Assert.True(state.gameMenu.activeSelf);
		Assert.Same(pause.resolutionSlider.gameObject, EventSystem.current.currentSelectedGameObject);
		Assert.False(state.controller.GetComponent<FPCCharacterMotorJS>().canControl || state.mainCamera.GetComponent<MouseLook>().enabled);
		// Glasses, the first power-up and a nonzero energy bonus are saved, so their entries show.
		// The second power-up was never saved and stays hidden.
		Assert.True(pause.glasses.activeSelf && pause.powerUp1.activeSelf && pause.enhancements.activeSelf);
		Assert.False(pause.powerUp2.activeSelf);
		// Menu starts the screen fade. The MainMenu load lands between 1.9 and 2.1 s later.
		pause.Menu();
		Host.Frame();
		Assert.True(state.fade.GetComponent<fade>().fadeIn);
		Wait(1.9f);
		Assert.Equal("", SceneName);
		Wait(0.2f);
		Assert.Equal("MainMenu", SceneName);
	}

	[Theory]
	[InlineData("Cancel")]
	[InlineData("Back")]
	[InlineData("right click")]
	[InlineData("Resume")]
	public void Pause_menu_closes_with_Cancel_Back_right_click_or_Resume(string how)
	{
		var state = World();
		Tap("Cancel");
		// A right click is mouse button 1 held for one frame, as Tap does for a named button.
		if (how == "Resume") Pause(state).Resume();
		else if (how == "right click") { Host.PressMouse(1); Host.Frame(); Host.ReleaseMouse(1); }
		else Tap(how);
		Host.Frame();
		// Closing returns to state 0, hides the menu and gives back movement and mouse look.
		Assert.Equal(0, manager_state.gameState);
		Assert.False(state.gameMenu.activeSelf);
		Assert.True(state.controller.GetComponent<FPCCharacterMotorJS>().canControl && state.mainCamera.GetComponent<MouseLook>().enabled);
	}

	/// <summary>
	/// Each row is a starting state and the state expected after Cancel. Only state 2 moves to 7,
	/// and states 3, 4, 5 and 9 stay as they were without opening the menu.
	/// </summary>
	[Theory]
	[InlineData(2, 7)]
	[InlineData(3, 3)]
	[InlineData(4, 4)]
	[InlineData(5, 5)]
	[InlineData(9, 9)]
	public void Cancel_pauses_only_from_states_0_2_and_7(int from, int to)
	{
		Prefs(("gotGlasses", 1));
		var state = World();
		manager_state.gameState = from;
		// A frame lets the forced state take effect before Cancel is pressed.
		Host.Frame();
		Tap("Cancel");
		Assert.Equal(to, manager_state.gameState);
		Assert.Equal(to == 7, state.gameMenu.activeSelf);
	}

	[Fact]
	public void Pause_menu_sliders_save_and_apply_their_settings()
	{
		// The engine values are set first so the assertions can only pass if the menu changed
		// them.
		QualitySettings.vSyncCount = 1;
		QualitySettings.shadows = ShadowQuality.All;
		AudioListener.volume = 1f;
		Prefs(("resolution", 2), ("fullscreen", 1), ("vsync", 1), ("shadows", 1));
		var state = World();
		Tap("Cancel");
		var p = Pause(state);
		// Each slider value is set and then its handler is called, as the UI would call it.
		// Resolution 0 gives 800 wide, and fullscreen 0 gives a window.
		p.fullscreenSlider.value = 0; p.Fullscreen();
		p.resolutionSlider.value = 0; p.Resolution();
		p.vsyncSlider.value = 0; p.VSync();
		p.shadowsSlider.value = 0; p.Shadows();
		p.languageSlider.value = 1; p.Language();
		p.layoutSlider.value = 2; p.Layout();
		p.volumeSlider.value = 0.3f; p.Volume();
		Host.Frame();
		Assert.Equal((800, false), (Screen.width, Screen.fullScreen));
		Assert.Equal((0, ShadowQuality.Disable, 0.3f), (QualitySettings.vSyncCount, QualitySettings.shadows, AudioListener.volume));
		Assert.Equal(new[] { 0, 0, 0, 0, 1, 2 }, new[] { "resolution", "fullscreen", "vsync", "shadows", "language", "layout" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("volume"));
		Assert.Equal((0, 0, 1, 2), (manager_save.resolution, manager_save.fullscreen, manager_save.language, manager_save.layout));
		p.fullscreenSlider.value = 1; p.Fullscreen();
		Assert.Equal(FullScreenMode.ExclusiveFullScreen, Screen.fullScreenMode);
	}

	[Fact]
	public void Setting_labels_follow_the_saved_settings()
	{
		PlayerPrefs.SetFloat("energyRecoveryBonus", 0.2f);
		var state = World();
		Tap("Cancel");
		var p = Pause(state);
		// The label components are built by hand on new objects, each with the Text or Image they
		// write to.
		Text Label(string name) => Obj(name).AddComponent<Text>();
		toggle Toggle(string name) { var t = Add<toggle>(name); t.myText = Label(name + "Text"); return t; }
		toggle language = Toggle("language"), layoutName = Toggle("layout"), vsync = Toggle("vsync");
		language.isLanguage = layoutName.isLayout = vsync.isVsync = true;
		var size = Add<resolutionText>();
		size.myText = Label("sizeText");
		var caption = Add<text>();
		caption.gameObject.AddComponent<Text>();
		caption.customText = new[] { "Resume", "Continuar" };
		var bonus = Add<enhancementsText>();
		bonus.myText = Label("bonusText");
		bonus.customText = new[] { "energy", "energia" };
		var icon = Add<layout>();
		icon.gameObject.AddComponent<Image>();
		icon.icon = new[] { new Sprite(), new Sprite(), new Sprite() };
		var stars = Add<telescopeConstellation>();
		stars.gameObject.AddComponent<Image>();
		// 28 sprites are given, and the shown one must be the sprite at the saved telescope
		// position.
		stars.constellation = Enumerable.Range(0, 28).Select(i => new Sprite()).ToArray();
		p.languageSlider.value = 1; p.Language();
		p.layoutSlider.value = 2; p.Layout();
		p.vsyncSlider.value = 0; p.VSync();
		p.resolutionSlider.value = 2; p.Resolution();
		Host.Frame();
		// Language 1 picks the second entry of each text. Layout 2 picks the third icon and its
		// name. VSync 0 reads OFF, resolution 2 reads "1920 x 1080", and the saved bonus 0.2 reads
		// "+20% energia".
		Assert.Equal(("Português", "Controle DualShock", "OFF"), (language.myText.text, layoutName.myText.text, vsync.myText.text));
		Assert.Equal(("1920 x 1080", "Continuar", "+20% energia"), (size.myText.text, caption.GetComponent<Text>().text, bonus.myText.text));
		Assert.Same(icon.icon[2], icon.GetComponent<Image>().sprite);
		Assert.Same(stars.constellation[manager_save.telescopePosition], stars.GetComponent<Image>().sprite);
	}

	[Fact]
	public void Resolution_slider_stays_within_the_display_modes_and_dims_its_end_arrows()
	{
		var state = World();
		Tap("Cancel");
		var p = Pause(state);
		var bar = Add<resolutionSlider>();
		bar.mySlider = p.resolutionSlider;
		arrow Arrow(bool max) { var a = Add<arrow>(); a.myArrow = a.gameObject.AddComponent<Image>(); a.mySlider = p.resolutionSlider; a.isMaxValue = max; a.isMinValue = !max; return a; }
		arrow right = Arrow(true), left = Arrow(false);
		// A frame lets the slider label and both arrows start before the value changes.
		Host.Frame();
		// A value of 9 ends as index 2, the widest of the three modes. The arrow on the maximum
		// side dims to alpha 0.05 while the other stays at 1.
		p.resolutionSlider.value = 9; p.Resolution();
		Host.Frame();
		Assert.Equal((2, 1920), (PlayerPrefs.GetInt("resolution"), Screen.width));
		Assert.Equal((0.05f, 1f), (right.myArrow.color.a, left.myArrow.color.a));
		// A value of -3 ends as 0: the slider itself reads 0, the width is 800, and the arrows
		// swap.
		p.resolutionSlider.value = -3; p.Resolution();
		Host.Frame();
		Assert.Equal((0, 800, 0f), (PlayerPrefs.GetInt("resolution"), Screen.width, p.resolutionSlider.value));
		Assert.Equal((1f, 0.05f), (right.myArrow.color.a, left.myArrow.color.a));
	}

	[Fact]
	public void Mouse_turns_player_and_tilts_camera_by_saved_sensitivity_within_limits()
	{
		PlayerPrefs.SetFloat("sensitivity", 2f);
		var state = World();
		// With sensitivity 2, one frame of Mouse X 1 turns the player 30 degrees and Mouse Y 0.5
		// tilts the camera 15 degrees. Both fit 15 degrees per unit of axis per unit of
		// sensitivity per frame: 15 × 2 × 1 = 30 and 15 × 2 × 0.5 = 15.
		Host.SetAxis("Mouse X", 1f);
		Host.SetAxis("Mouse Y", 0.5f);
		Host.Frame();
		Assert.Equal(30f, state.controller.transform.eulerAngles.y, 1);
		Assert.Equal(Mathf.Sin(15f * Mathf.Deg2Rad), state.mainCamera.transform.forward.y, 2);
		Host.SetAxis("Mouse X", 0f);
		// Holding Mouse Y for a further second stops the tilt at 60 degrees. The camera's
		// forward.y is the sine of its tilt.
		Wait(1f);
		Assert.Equal(Mathf.Sin(60f * Mathf.Deg2Rad), state.mainCamera.transform.forward.y, 2);
	}

	[Fact]
	public void Sensitivity_and_invert_from_pause_menu_reach_mouse_look()
	{
		var state = World();
		Tap("Cancel");
		var p = Pause(state);
		p.sensitivitySlider.value = 0.5f; p.Sensitivity();
		p.invertSlider.value = 1; p.Invert();
		// Cancel closes the pause menu again so that mouse look runs.
		Tap("Cancel");
		Host.SetAxis("Mouse X", 1f);
		Host.SetAxis("Mouse Y", 1f);
		Host.Frame();
		// Sensitivity 0.5 gives 15 × 0.5 = 7.5 degrees both ways. Invert flips the tilt to -7.5
		// degrees.
		Assert.Equal(7.5f, state.controller.transform.eulerAngles.y, 1);
		Assert.Equal(-Mathf.Sin(7.5f * Mathf.Deg2Rad), state.mainCamera.transform.forward.y, 2);
		Assert.Equal((0.5f, 1), (PlayerPrefs.GetFloat("sensitivity"), PlayerPrefs.GetInt("invert")));
	}

	/// <summary>
	/// A saved telescope position of 0 becomes 10 and is saved back, while 3 stays 3.
	/// gearBlockPosition and gardenSphereLocation, never saved, come out as 1. Resolution 0 gives
	/// 800 wide and 5 gives 1920, windowed since fullscreen was never saved.
	/// </summary>
	[Theory]
	[InlineData(0, 10, 0, 800)]
	[InlineData(3, 3, 5, 1920)]
	public void Save_manager_loads_settings_and_progress_and_keeps_the_resolution(int telescope, int expected, int resolution, int width)
	{
		QualitySettings.shadows = ShadowQuality.All;
		QualitySettings.vSyncCount = 1;
		AudioListener.volume = 1f;
		Prefs(("resolution", resolution), ("shadows", 0), ("vsync", 0), ("gotGlasses", 1), ("checkpoint", 4), ("artifact3Location", 2), ("telescopePosition", telescope));
		PlayerPrefs.SetFloat("volume", 0.4f);
		PlayerPrefs.SetFloat("energyRecoveryBonus", 0.2f);
		Add<manager_save>();
		Host.Frame();
		Assert.Equal((ShadowQuality.Disable, 0, 0.4f), (QualitySettings.shadows, QualitySettings.vSyncCount, AudioListener.volume));
		Assert.Equal((1, 4, 2, 0.2f), (manager_save.gotGlasses, manager_save.checkpoint, manager_save.artifact3Location, manager_save.energyRecoveryBonus));
		Assert.Equal((expected, expected, 1, 1), (manager_save.telescopePosition, PlayerPrefs.GetInt("telescopePosition"), PlayerPrefs.GetInt("gearBlockPosition"), manager_save.gardenSphereLocation));
		Assert.Equal((width, false), (Screen.width, Screen.fullScreen));
		// A resolution set from outside is undone after one more frame, back to the saved mode.
		Screen.SetResolution(1024, 768, true);
		Host.Frame();
		Assert.Equal((width, false), (Screen.width, Screen.fullScreen));
	}

	[Fact]
	public void Ending_shows_its_texts_on_its_timeline_and_returns_to_MainMenu()
	{
		Prefs(("language", 1));
		var ending = Add<manager_ending>();
		ending.myCamera = new GameObject("camera", typeof(Animation));
		ending.fade = Scenes.Fade().gameObject;
		ending.soundManager_ambience = Scenes.Ambience().gameObject;
		ending.map = new[] { Obj("map0"), Obj("map1") };
		Scenes.Fill(ending);
		// Timeline traced from the start: map 1 is shown for language 1. The text appears between
		// 1.9 and 2.1 s, the camera animation has played once by 5.1 s, and the text is gone by
		// 7.1 s. Both fades have started by 23.1 s. The developer text shows from 28.1 s until
		// 33.1 s, and the MainMenu load lands between 35.9 and 36.1 s.
		Wait(1.9f);
		Assert.False(ending.myText.activeSelf || ending.map[0].activeSelf);
		Assert.True(ending.map[1].activeSelf);
		Wait(0.2f);
		Assert.True(ending.myText.activeSelf);
		Wait(3f);
		Assert.Equal(1, ending.myCamera.GetComponent<Animation>().playCount);
		Wait(2f);
		Assert.False(ending.myText.activeSelf);
		Wait(16f);
		Assert.True(ending.fade.GetComponent<fade>().fadeIn && ending.soundManager_ambience.GetComponent<manager_soundAmbience>().fadeIn);
		Wait(5f);
		Assert.True(ending.textDeveloper.activeSelf);
		Wait(5f);
		Assert.False(ending.textDeveloper.activeSelf);
		Wait(2.8f);
		Assert.Equal("", SceneName);
		Wait(0.2f);
		Assert.Equal("MainMenu", SceneName);
	}

	[Fact]
	public void Blank_loads_World1_after_half_a_second()
	{
		Add<blank>();
		// The World1 load lands between 0.45 and 0.55 s.
		Wait(0.45f);
		Assert.Equal("", SceneName);
		Wait(0.1f);
		Assert.Equal("World1", SceneName);
	}

	[Fact]
	public void Player_walks_from_input_and_jumps()
	{
		var state = World();
		// One second of Vertical 1 moves the player more than 3 units along z at a standing height
		// of 1. A jump rises above 1.5 within 0.2 s and is back near 1 by 1.7 s.
		Host.SetAxis("Vertical", 1f);
		Wait(1f);
		Host.SetAxis("Vertical", 0f);
		Assert.True(At(state).z > 3f);
		Assert.Equal(1f, At(state).y, 1);
		Tap("Jump");
		Wait(0.2f);
		Assert.True(At(state).y > 1.5f);
		Wait(1.5f);
		Assert.InRange(At(state).y, 0.95f, 1.15f);
	}

	/// <summary>
	/// Each row gives the state, the held artifact, the held gear artifact and the saved first
	/// power-up, and whether half a second of Vertical 1 moves the player beyond z = 0.3. Rows
	/// traced: the pause state 7 blocks movement. A held artifact or gear artifact blocks it in
	/// state 0. In state 2 a held artifact blocks it unless the first power-up is saved.
	/// </summary>
	[Theory]
	[InlineData(7, 0, 0, 0, false)]
	[InlineData(0, 1, 0, 0, false)]
	[InlineData(0, 1, 0, 1, false)]
	[InlineData(2, 1, 0, 1, true)]
	[InlineData(2, 1, 0, 0, false)]
	[InlineData(0, 0, 1, 0, false)]
	public void Player_moves_only_when_state_and_held_artifact_allow(int gameState, int artifact, int gear, int powerUp1, bool moves)
	{
		Prefs(("gotPowerUp1", powerUp1));
		var state = World();
		manager_state.gameState = gameState;
		manager_state.gotArtifact = artifact;
		manager_state.gotGearArtifact = gear;
		Host.SetAxis("Vertical", 1f);
		Wait(0.5f);
		Assert.Equal(moves, At(state).z > 0.3f);
	}

	[Fact]
	public void Glasses_and_Journal_toggle_their_states_with_sound_fade_and_the_current_clue()
	{
		Prefs(("gotGlasses", 1), ("gotJournal", 1), ("checkpoint", 2));
		var state = World();
		var ui = Of<manager_ui>("manager_ui");
		// Hand-built glasses-only objects, both hidden in state 0 and both shown in state 2.
		var group = Add<invisible>();
		group.glassesGroup = Obj("glassesGroup");
		var hint = Obj("hint");
		hint.AddComponent<Renderer>();
		hint.AddComponent<invisible_simple>();
		Host.Frame();
		Assert.False(group.glassesGroup.activeSelf || Shown(hint) || ui.glassesFX.activeSelf);
		// Glasses enters state 2 with its sound and a glasses fade that starts near full alpha and
		// fades out.
		Tap("Glasses");
		Host.Frame();
		Assert.Equal(2, manager_state.gameState);
		Assert.Equal("glasses_on", Heard(state.soundManager));
		Assert.True(state.fadeGlasses.GetComponent<fadeGlasses>().fadeOut && state.fadeGlasses.GetComponent<Image>().color.a > 0.9f);
		Assert.True(group.glassesGroup.activeSelf && Shown(hint) && ui.glassesFX.activeSelf);
		// Journal enters state 4 and shows the clue whose index is the saved checkpoint, 2 here.
		// The glasses-only group is hidden again.
		Tap("Journal");
		Host.Frame();
		Assert.Equal(4, manager_state.gameState);
		Assert.Equal("journal", Heard(state.soundManager));
		Assert.True(ui.journal.activeSelf && ui.journal_clue[2].activeSelf);
		Assert.False(ui.journal_clue[1].activeSelf || group.glassesGroup.activeSelf);
		Tap("Journal");
		Host.Frame();
		Assert.Equal(0, manager_state.gameState);
		Assert.False(ui.journal.activeSelf);
		// Two taps turn the glasses on and off again, ending in state 0 with the off sound.
		Tap("Glasses");
		Tap("Glasses");
		Assert.Equal(0, manager_state.gameState);
		Assert.Equal("glasses_off", Heard(state.soundManager));
	}

	[Theory]
	[InlineData("Journal", 0)]
	[InlineData("Journal", 1)]
	[InlineData("Glasses", 0)]
	public void Journal_or_Glasses_not_owned_change_nothing(string button, int compass)
	{
		// The compass column also sets gotJournal. The second row therefore has both saved and
		// still expects Journal to change nothing, with the sound manager's play count staying 0.
		Prefs(("gotJournal", compass), ("gotCompass", compass));
		var state = World();
		Tap(button);
		Host.Frame();
		Assert.Equal(0, manager_state.gameState);
		Assert.Equal(0, state.soundManager.GetComponent<AudioSource>().playCount);
		Assert.False(Of<manager_ui>("manager_ui").journal.activeSelf);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Back_or_right_click_leaves_the_telescope_view(bool mouse)
	{
		var state = World();
		// State 9 swaps the player and main camera for the telescope camera. Back or a right click
		// swaps them back and returns to state 0.
		manager_state.gameState = 9;
		Host.Frame();
		Assert.True(state.telescopeCamera.activeSelf);
		Assert.False(state.controller.activeSelf || state.mainCamera.activeSelf);
		if (mouse) { Host.PressMouse(1); Host.Frame(); Host.ReleaseMouse(1); }
		else Tap("Back");
		Host.Frame();
		Assert.Equal(0, manager_state.gameState);
		Assert.True(state.controller.activeSelf && state.mainCamera.activeSelf);
		Assert.False(state.telescopeCamera.activeSelf);
	}

	/// <summary>
	/// Each row gives a state with its expected cursor lock, cursor visibility, controller activity
	/// and mouse look. A held moon stone, shown in state 0, is hidden in each of these states.
	/// </summary>
	[Theory]
	[InlineData(3, CursorLockMode.Locked, false, true, false)]
	[InlineData(6, CursorLockMode.None, true, false, true)]
	[InlineData(8, CursorLockMode.Locked, false, true, true)]
	public void Each_state_sets_cursor_controller_and_look_and_hides_held_objects(int s, CursorLockMode lockMode, bool cursor, bool controller, bool look)
	{
		var state = World();
		manager_state.gotMoonStone = 1;
		Host.Frame();
		Assert.True(state.moonStone.activeSelf);
		manager_state.gameState = s;
		Host.Frame();
		Assert.Equal((lockMode, cursor, controller, look), (Cursor.lockState, Cursor.visible, state.controller.activeSelf, state.mainCamera.GetComponent<MouseLook>().enabled));
		Assert.False(state.moonStone.activeSelf);
	}

	[Fact]
	public void Recovery_stone_turns_glasses_on_which_drain_and_switch_off_at_zero()
	{
		var state = World();
		var stone = Add<panel_start>();
		stone.ui_button = Buttons();
		stone.soundManager = state.soundManager;
		Host.Frame();
		// Standing in the stone's trigger shows prompt 0, the keyboard one.
		stone.SendMessage("OnTriggerStay", Body(state));
		Assert.True(Shown(stone.ui_button[0]));
		energy.level = 0.5f;
		// Interact fills the energy to 1 and enters state 2 with the panel sound, hiding the
		// prompt.
		Tap("Interact");
		Assert.Equal((2, 1f), (manager_state.gameState, energy.level));
		Assert.Equal("panel", Heard(state.soundManager));
		Assert.False(Shown(stone.ui_button[0]));
		Wait(2f);
		Assert.True(state.ui_panelGlasses.activeSelf);
		// The glasses drain energy: after 2 s it is 1 − 2 × 0.1 = 0.8, and the energy bar shows
		// the same level.
		Assert.Equal(0.8f, energy.level, 2);
		Assert.Equal(energy.level, Of<energy>("energy").energyBar.value, 2);
		// Near zero the glasses switch off within 0.2 s, back to state 0 with the off sound and a
		// fade.
		energy.level = 0.01f;
		Wait(0.2f);
		Assert.Equal(0, manager_state.gameState);
		Assert.Equal("glasses_off", Heard(state.soundManager));
		Assert.True(state.fade.GetComponent<fade>().fadeOut);
	}

	[Fact]
	public void Energy_recovers_only_in_state_0_at_saved_rate_plus_bonus_and_shows_enhancements()
	{
		Prefs(("gotGlasses", 1));
		PlayerPrefs.SetFloat("energyRecoveryBonus", 0.5f);
		var state = World();
		enhancementsIcon Icon(float id) { var i = Add<enhancementsIcon>(); i.crystal = Obj("crystal"); i.ID = id; return i; }
		// An icon whose ID is within the saved bonus of 0.5 shows its crystal; one with ID 0.6
		// does not.
		enhancementsIcon got = Icon(0.5f), next = Icon(0.6f);
		energy.level = 0.2f;
		Wait(2f);
		// With this bonus the level rises from 0.2 to 0.3 in 2 s, 0.05 per second. In state 4 it
		// stays at 0.3.
		Assert.Equal(0.3f, energy.level, 2);
		Assert.True(got.crystal.activeSelf);
		Assert.False(next.crystal.activeSelf);
		manager_state.gameState = 4;
		Wait(1f);
		Assert.Equal(0.3f, energy.level, 2);
	}

	/// <summary>
	/// A trigger with the freezing sound starting at volume 0 and the frost overlay cleared, so
	/// rises from zero can be measured.
	/// </summary>
	static water Water()
	{
		var w = Add<water>();
		w.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		var freezing = w.gameObject.AddComponent<manager_soundFreezing>();
		freezing.myAudioSource = w.gameObject.AddComponent<AudioSource>();
		freezing.myAudioSource.volume = 0f;
		Of<manager_ui>("manager_ui").waterFreeze.color = Color.clear;
		return w;
	}

	[Fact]
	public void Freezing_water_raises_frost_and_sound_then_respawns_at_the_saved_point_in_state_0()
	{
		Prefs(("respawn", 3));
		var state = World();
		var ui = Of<manager_ui>("manager_ui");
		var w = Water();
		var sound = w.GetComponent<AudioSource>();
		Host.Frame();
		// The player is moved to z = 5 so the respawn to z = 30 is seen as a jump.
		state.controller.transform.position = new Vector3(0, 1, 5);
		w.SendMessage("OnTriggerEnter", Body(state));
		// After 2 s in the water the state is 1, the frost alpha is above 0.7 and the sound is
		// near full volume. The distortion value is pushed into the material's _BumpAmt.
		Wait(2f);
		Assert.Equal(1, manager_state.gameState);
		Assert.True(ui.waterFreeze.color.a > 0.7f && sound.isPlaying && sound.volume > 0.9f);
		Assert.Equal(ui.waterDistort_value, ui.waterDistort.GetFloat("_BumpAmt"));
		// At 3.5 s the respawn and fade have started but the player is still at z = 5. By 5.5 s
		// the player is in state 0 at z = 30.
		Wait(1.5f);
		Assert.True(state.controller.GetComponent<respawn>().isRespawning && state.fade.GetComponent<fade>().fadeIn);
		Assert.Equal(5f, At(state).z, 2);
		Wait(2f);
		Assert.Equal(0, manager_state.gameState);
		Assert.Equal(30f, At(state).z, 2);
		Assert.False(state.controller.GetComponent<respawn>().isRespawning);
	}

	[Fact]
	public void Leaving_water_early_returns_to_state_0_and_clears_frost_and_sound_without_respawn()
	{
		Prefs(("respawn", 3));
		var state = World();
		var ui = Of<manager_ui>("manager_ui");
		var w = Water();
		Host.Frame();
		state.controller.transform.position = new Vector3(0, 1, 5);
		w.SendMessage("OnTriggerEnter", Body(state));
		// Leaving after 1 s clears the frost, distortion and sound within 4 s, and the player
		// stays at z = 5.
		Wait(1f);
		w.SendMessage("OnTriggerExit", Body(state));
		Wait(4f);
		Assert.Equal(0, manager_state.gameState);
		Assert.True(ui.waterFreeze.color.a <= 0f && ui.waterDistort_value <= 0f);
		Assert.False(w.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(5f, At(state).z, 2);
	}

	[Fact]
	public void New_game_cutscene_continues_on_Interact_places_player_and_shows_start_message()
	{
		// Checkpoint 0 with no cutscene played starts state 5, with the cutscene camera animating
		// once and the player inactive.
		Prefs(("checkpoint", 0), ("cutscenePlayed", 0), ("respawn", 0));
		var state = World();
		var ui = Of<manager_ui>("manager_ui");
		// The player is moved off the start so that the placement at (0, 1, 0) after the cutscene
		// shows.
		state.controller.transform.position = new Vector3(20, 1, 20);
		Assert.Equal(5, manager_state.gameState);
		Assert.False(state.controller.activeSelf);
		Assert.True(ui.cutsceneCamera.activeSelf);
		Assert.Equal(1, ui.cutsceneCamera.GetComponent<Animation>().playCount);
		// Interact and 10 s bring the cutscene message and save cutscenePlayed. The next Interact
		// hides the message, and within 2.1 s play resumes in state 0. The start message follows 2
		// s later.
		Tap("Interact");
		Wait(10f);
		Assert.True(ui.cutsceneMessage.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("cutscenePlayed"));
		Tap("Interact");
		Assert.False(ui.cutsceneMessage.activeSelf);
		Wait(2.1f);
		Assert.Equal(0, manager_state.gameState);
		Assert.True(state.controller.activeSelf);
		Assert.False(ui.cutsceneCamera.activeSelf || ui.message_start.activeSelf);
		Assert.Equal(new Vector3(0, 1, 0), At(state));
		Wait(2f);
		Assert.True(ui.message_start.activeSelf);
	}

	[Fact]
	public void Collected_item_panel_closes_with_Interact()
	{
		var state = World();
		var ui = Of<manager_ui>("manager_ui");
		// Standing at the journal and pressing Interact enters state 3 with its collected panel.
		// The next Interact closes that panel and its frames and returns to state 0.
		Of<journal>("journal").SendMessage("OnTriggerStay", Body(state));
		Tap("Interact");
		Wait(0.2f);
		Assert.Equal(3, manager_state.gameState);
		Assert.True(state.ui_collected_journal.activeSelf);
		Tap("Interact");
		Wait(0.2f);
		Assert.Equal(0, manager_state.gameState);
		Assert.False(state.ui_collected_journal.activeSelf || ui.ui_frame[9].activeSelf || ui.ui_frameBackground.activeSelf || ui.message_enhancement.activeSelf);
	}

	/// <summary>
	/// Each row gives the held artifact, held gear artifact, saved first power-up and state, and
	/// whether the artifact message shows. With an artifact held in state 2, a saved first power-up
	/// hides it.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 0, 2, true)]
	[InlineData(1, 0, 1, 2, false)]
	[InlineData(0, 1, 0, 0, true)]
	[InlineData(0, 1, 0, 2, false)]
	public void Artifact_message_shows_while_an_artifact_is_held(int artifact, int gear, int powerUp1, int gameState, bool shown)
	{
		Prefs(("gotPowerUp1", powerUp1));
		World();
		var ui = Of<manager_ui>("manager_ui");
		// The message starts in the opposite state, so one frame must change it.
		ui.message_artifact.SetActive(!shown);
		manager_state.gotArtifact = artifact;
		manager_state.gotGearArtifact = gear;
		manager_state.gameState = gameState;
		Host.Frame();
		Assert.Equal(shown, ui.message_artifact.activeSelf);
	}

	[Fact]
	public void Every_2D_sound_call_plays_its_clip()
	{
		var sound = Scenes.SoundManager();
		Host.Frame();
		// Pairs of method name and clip field name. Each message must play that field's clip, and
		// the clip's name must equal the field name.
		var calls = "MenuSelect menuSelect GotItem gotItem Journal journal Panel panel PuzzleCamera puzzleCamera ObjectTake object_take ObjectPlace object_place ArtifactTake artifact_take GlassesOn glasses_on GlassesOff glasses_off RecoveryStone recoveryStone Ignite ignite StepEnable step_enable StepDisable step_disable".Split(' ');
		for (int i = 0; i < calls.Length; i += 2)
		{
			sound.SendMessage(calls[i]);
			Assert.Same(typeof(manager_sound2D).GetField(calls[i + 1]).GetValue(sound), sound.GetComponent<AudioSource>().lastOneShot);
			Assert.Equal(calls[i + 1], Heard(sound.gameObject));
		}
	}

	[Fact]
	public void Ambience_fades_and_cave_triggers_lower_and_restore_the_music()
	{
		var music = Scenes.Ambience();
		caveTrigger Cave(bool enter) { var c = Add<caveTrigger>(); c.caveEnter = enter; c.caveExit = !enter; c.soundManager = music.gameObject; return c; }
		caveTrigger entrance = Cave(true), exit = Cave(false);
		var player = Scenes.Player().GetComponent<CharacterController>();
		// The music has faded up to volume 1 by 1.1 s.
		Wait(1.1f);
		Assert.Equal(1f, music.myAudioSource.volume);
		// Entering the cave trigger lowers the music to about 0.5 within 1.5 s. The exit trigger
		// brings it back to 1.
		entrance.SendMessage("OnTriggerEnter", player);
		entrance.SendMessage("OnTriggerExit", player);
		Wait(1.5f);
		Assert.Equal(0.5f, music.myAudioSource.volume, 1);
		exit.SendMessage("OnTriggerEnter", player);
		exit.SendMessage("OnTriggerExit", player);
		Wait(1.5f);
		Assert.Equal(1f, music.myAudioSource.volume);
		// FadeIn lowers the music, to about 0.4 after 1 s and to 0 after 2 s, then clears its
		// fadeIn flag.
		music.FadeIn();
		Wait(1f);
		Assert.Equal(0.4f, music.myAudioSource.volume, 1);
		Wait(1f);
		Assert.Equal(0f, music.myAudioSource.volume);
		Assert.False(music.fadeIn);
	}
}
