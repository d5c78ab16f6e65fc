/*
 * Tests World 1's puzzle scripts by building each scene object from its real component, filling
 * its public fields by reflection, and driving it with trigger, mouse and input messages.
 * Assertions check the static manager_state.gameState, manager_save flags, PlayerPrefs keys,
 * Animation calls and which objects are active. W<T> builds and wires a component; Stay, Use and
 * Click act as the player; Reload loads World1 again and rebuilds it, showing that saved progress
 * comes back. In these tests gameState 3 follows a shown UI screen, 5 covers a running animation
 * or move, and 6 an open puzzle view, returning to 0 after Back.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// World 1 puzzles: each scene object is a real class with its public fields wired as the scene does.
public class World1Tests : GameTest
{
	manager_sound2D snd;
	fade fd;
	/// <summary>
	/// The layout prompts, indexed by manager_save.layout: layout 1 shows btn[1], layout 2 btn[2],
	/// and the default layout shows btn[0].
	/// </summary>
	GameObject[] btn;
	Collider player;

	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts from a freshly built scene.
	/// </summary>
	public World1Tests() => Scene();

	// The objects every World 1 scene shares: sound manager with its clips, fade, layout prompts, the player.
	void Scene()
	{
		snd = Scenes.SoundManager();
		fd = Scenes.Fade();
		btn = Buttons();
		player = Obj("player").AddComponent<BoxCollider>();
	}

	// A new session of World1: the scene is rebuilt and manager_save reads PlayerPrefs first.
	void Fresh()
	{
		Scene();
		Part("save").AddComponent<manager_save>();
		// gameState is static and keeps its value through a scene load, so it is reset by hand.
		manager_state.gameState = 0;
	}

	void Reload()
	{
		// The load finishes on the next frame; only then are the shared objects and the save
		// manager rebuilt.
		SceneManager.LoadScene("World1");
		Host.Frame();
		Fresh();
	}

	// A scene object: renderer, sound, animation, collider and light; UI panels and cameras start hidden.
	static GameObject Part(string name)
	{
		var g = Obj(name);
		// Every part carries all five components, so any script's GetComponent call finds one.
		foreach (var t in new[] { typeof(Renderer), typeof(AudioSource), typeof(Animation), typeof(BoxCollider), typeof(Light) }) g.AddComponent(t);
		// Names starting with ui_ or containing Camera start inactive, so a wired ui_* field or
		// puzzleCamera stays hidden until a script shows it.
		g.SetActive(!name.StartsWith("ui_") && !name.Contains("Camera"));
		return g;
	}

	// The component on its own object, with the given fields set and every other object field wired.
	T W<T>(Action<T> set = null) where T : Component
	{
		var c = Part(typeof(T).Name).AddComponent<T>();
		set?.Invoke(c);
		// Only public instance fields still null after set are filled, so values given by set
		// survive, and value-type fields such as ints are never null and stay as they are.
		foreach (var f in typeof(T).GetFields().Where(f => !f.IsStatic && f.GetValue(c) == null))
		{
			Type t = f.FieldType;
			// The name is checked before the type: ui_button gets the prompt array, soundManager
			// and fade get the shared objects, names ending in mbience get a new ambience, and
			// other GameObject, Transform or ParticleSystem fields get a new Part named after the
			// field, so puzzleCamera starts inactive; any other field, arrays included, stays
			// null.
			object v = f.Name == "ui_button" ? btn : f.Name == "soundManager" ? snd.gameObject : f.Name == "fade" ? fd.gameObject
				: f.Name.EndsWith("mbience") ? Scenes.Ambience().gameObject : t == typeof(GameObject) ? Part(f.Name) : t == typeof(Transform) ? Part(f.Name).transform
				: t == typeof(ParticleSystem) ? Part(f.Name).AddComponent<ParticleSystem>() : null;
			if (v != null) f.SetValue(c, v);
		}
		return c;
	}

	static GameObject Hidden(string name)
	{
		var g = Part(name);
		g.SetActive(false);
		return g;
	}

	void Stay(Component c) => c.SendMessage("OnTriggerStay", player);

	// The player walks into the trigger, presses Interact and walks out.
	void Use(Component c)
	{
		Stay(c);
		Tap("Interact");
		c.SendMessage("OnTriggerExit", player);
	}

	static void Click(Component c) => c.SendMessage("OnMouseDown");
	/// <summary>
	/// The last one-shot clip on the sound manager tells which sound played; null means nothing
	/// played.
	/// </summary>
	AudioClip Heard() => snd.GetComponent<AudioSource>().lastOneShot;
	static Animation Anim(GameObject g) => g.GetComponent<Animation>();
	static int State => manager_state.gameState;

	[Fact]
	public void JournalPickup()
	{
		manager_save.layout = 1;
		var j = W<journal>();
		Host.Frame();
		Stay(j);
		// With layout 1, standing in the trigger shows only the second prompt.
		Assert.True(Shown(btn[1]) && !Shown(btn[0]) && !Shown(btn[2]));
		Use(j);
		Wait(0.2f);
		Assert.Equal(3, State);
		Assert.True(j.ui_collected_journal.activeSelf);
		Assert.False(j.journalObject.activeSelf);
		// The journal sets checkpoint 1, both in the static and in PlayerPrefs.
		Assert.Equal((1, 1, 1, 1), (manager_save.gotJournal, PlayerPrefs.GetInt("gotJournal"), manager_save.checkpoint, PlayerPrefs.GetInt("checkpoint")));
		Assert.Same(snd.gotItem, Heard());
	}

	[Fact]
	public void GlassesPickup()
	{
		manager_save.layout = 2;
		var g = W<glasses>();
		Host.Frame();
		Stay(g);
		Assert.True(Shown(btn[2]) && !Shown(btn[0]));
		Use(g);
		Wait(0.2f);
		Assert.Equal(3, State);
		Assert.True(g.ui_collected_glasses.activeSelf);
		Assert.False(g.glassesObject.activeSelf);
		// The glasses set checkpoint 4.
		Assert.Equal((1, 1, 4, 4), (manager_save.gotGlasses, PlayerPrefs.GetInt("gotGlasses"), manager_save.checkpoint, PlayerPrefs.GetInt("checkpoint")));
		Assert.Same(snd.gotItem, Heard());
	}

	[Fact]
	public void TelescopeMovesToTheChosenPosition()
	{
		var cam = Obj("camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// Eleven points at x = 0 to 10, so a position names its index.
		var pts = Enumerable.Range(0, 11).Select(i => Obj("point" + i)).ToArray();
		for (int i = 0; i < 11; i++) pts[i].transform.position = new Vector3(i, 0, 0);
		PlayerPrefs.SetInt("telescopePosition", 10);
		// The saved position 10 is set in both places, so on start the telescope is placed at
		// point 10.
		manager_save.telescopePosition = 10;
		var t = W<telescope>(x => x.interactable = pts);
		var mt = W<moon_telescope>(x => { x.telescope = t.ks.transform; x.interactable = pts.Select(p => p.transform).ToArray(); });
		var mi = W<moon_interactable1>(x => { x.telescope = t.gameObject; x.interactablePosition = 8; x.telescopePosition1 = 10; });
		var tc = W<telescopeConstellation>(x => { x.constellation = pts.Select(_ => new Sprite()).ToArray(); x.gameObject.AddComponent<Image>(); });
		Host.Frame();
		Assert.Equal(pts[10].transform.position, t.ks.transform.position);
		Use(t);
		Assert.Equal(9, State);

		// Jump straight into the puzzle view: state 6 with the puzzle camera on.
		manager_state.gameState = 6;
		mt.puzzleCamera.SetActive(true);
		Host.Frame();
		Assert.True(mi.GetComponent<Renderer>().enabled);
		Assert.False(t.GetComponent<Collider>().enabled);
		Click(mi);
		// Clicking the target for position 8 starts the move (state 5) and saves 8 at once.
		Assert.Equal((5, 8), (State, PlayerPrefs.GetInt("telescopePosition")));
		Wait(0.5f);
		var ks = t.ks.GetComponent<AudioSource>();
		// Half a second in, the move sound is playing at full volume.
		Assert.True(ks.isPlaying && ks.volume >= 1f);
		Wait(2.1f);
		Assert.Equal(6, State);
		// After about 2.6 seconds the telescope has reached point 8; the sound stopped with volume
		// back to 0 after one play, and constellation sprite 8 is shown.
		Assert.Equal(pts[8].transform.position, t.ks.transform.position);
		Assert.False(ks.isPlaying);
		Assert.Equal(0f, ks.volume);
		Assert.Equal(1, ks.playCount);
		Assert.Same(tc.constellation[8], tc.GetComponent<Image>().sprite);
		Assert.False(mi.GetComponent<Renderer>().enabled);

		Tap("Back");
		// Back plays End and holds state 5; about a second later play resumes in state 0 with the
		// controller on and a fade out.
		Assert.Equal(("End", 5), (Anim(mt.puzzleCamera).lastPlayed, State));
		Wait(1.1f);
		Assert.Equal(0, State);
		Assert.False(mt.puzzleCamera.activeSelf);
		Assert.True(mt.controller.activeSelf && fd.fadeOut);
	}

	[Theory, InlineData(4, true), InlineData(3, false)]
	public void Moon_ShowsPerRespawnAndTrigger(int respawn, bool shown)
	{
		PlayerPrefs.SetInt("respawn", respawn);
		var m = W<moon>();
		var trigger = W<moonTrigger>(x => x.isTrue = !shown);
		Host.Frame();
		Assert.Equal(shown, m.GetComponent<Renderer>().enabled);
		trigger.SendMessage("OnTriggerEnter", player);
		Host.Frame();
		Assert.Equal(!shown, m.GetComponent<Renderer>().enabled);
	}

	moon_gate Gate() => W<moon_gate>(g =>
	{
		g.puzzleManager = g.gameObject;
		// Seventeen sockets and stones, so stone IDs up to 16 index the arrays directly.
		g.socket = new int[17];
		g.moonStone = Enumerable.Range(0, 17).Select(i => Hidden("stone" + i)).ToArray();
		g.puzzleCamera_stone_broken = Part("broken");
		g.puzzleCamera_stone_broken.AddComponent<explosion>();
	});

	moon_interactable2 Socket(moon_gate g, int id) => W<moon_interactable2>(s => { s.puzzleManager = g.gameObject; s.stoneID = id; });

	[Fact]
	public void MoonGateOpensWithStonesInSockets4_6_9_15()
	{
		var g = Gate();
		int[] ids = { 4, 6, 9, 15 };
		var sockets = ids.Select(id => Socket(g, id)).ToArray();
		var altars = ids.Select(_ => W<panel_moonStone>()).ToArray();
		Host.Frame();
		for (int k = 0; k < 4; k++)
		{
			// Each round takes a stone from an altar, opens the gate puzzle by holding Interact
			// inside the gate trigger, and clicks the matching socket, which shows stone ids[k].
			Use(altars[k]);
			Assert.Equal(1, manager_state.gotMoonStone);
			Assert.False(altars[k].moonStone.activeSelf);
			Host.Press("Interact");
			Stay(g);
			Host.Frame();
			Host.Release("Interact");
			Wait(0.3f);
			Assert.Equal(6, State);
			Assert.True(g.puzzleCamera.activeSelf && g.puzzleCamera_stone.activeSelf);
			Click(sockets[k]);
			Assert.Equal(0, manager_state.gotMoonStone);
			Host.Frame();
			Assert.True(g.moonStone[ids[k]].activeSelf);
			// The fourth stone opens the gate, so that round skips the Back step.
			if (k == 3) break;
			Assert.Equal(0, Anim(g.gate).playCount);
			Tap("Back");
			Wait(0.4f);
			Assert.Equal(0, State);
		}
		Wait(1f);
		// A second after the last stone the gate animation has played once and the opening is
		// saved; seven seconds later play resumes with the gate puzzle and its camera hidden.
		Assert.Equal((5, 1, 1), (State, manager_save.moonGateOpen, PlayerPrefs.GetInt("moonGateOpen")));
		Assert.Equal(1, Anim(g.gate).playCount);
		Assert.True(g.gate.GetComponent<AudioSource>().isPlaying);
		Wait(7f);
		Assert.Equal(0, State);
		Assert.False(g.gameObject.activeSelf || g.puzzleCamera.activeSelf);
		Assert.True(g.controller.activeSelf && altars[0].lid.activeSelf);

		// The static is cleared so only the saved PlayerPrefs value can reopen the gate after the
		// reload.
		manager_save.moonGateOpen = 0;
		Reload();
		var g2 = Gate();
		Host.Frame();
		// After reload the gate is already open, stone 15 shows in its socket, and the puzzle
		// object is hidden.
		Assert.Equal(1, Anim(g2.gate).playCount);
		Assert.True(g2.moonStone[15].activeSelf);
		Assert.False(g2.gameObject.activeSelf);
	}

	[Fact]
	public void MoonGate_AnyOtherSocketBlocks_AndAHeldStoneExplodes()
	{
		var g = Gate();
		// Socket 1 is not one of the four gate sockets, so filling all five must keep the gate
		// shut.
		var s = new[] { 1, 4, 6, 9, 15 }.Select(id => Socket(g, id)).ToArray();
		var shard = Obj("shard");
		shard.AddComponent<BoxCollider>();
		var rb = shard.AddComponent<Rigidbody>();
		// The shard sits to the +x side, so the explosion should push it toward +x.
		shard.transform.position = new Vector3(1, 0, 0);
		Host.Frame();
		manager_state.gameState = 6;
		foreach (var socket in s)
		{
			manager_state.gotMoonStone = 1;
			Click(socket);
			Host.Frame();
		}
		Wait(1f);
		Assert.Equal((6, 0), (State, manager_save.moonGateOpen));
		Assert.Equal(0, Anim(g.gate).playCount);
		// Clicking the filled socket 1 picks its stone back up; about half a second later the held
		// stone breaks, the gate plays and the shard is thrown.
		Click(s[0]);
		Assert.Equal(1, manager_state.gotMoonStone);
		Wait(0.6f);
		Assert.Equal(1, Anim(g.gate).playCount);
		Assert.True(g.puzzleCamera_stone_broken.activeSelf);
		Assert.False(g.puzzleCamera_stone.activeSelf);
		Assert.True(rb.velocity.x > 0f);
		Assert.Equal(0, manager_state.gotMoonStone);
	}

	[Fact]
	public void AltarInteractWhileStateForbidsDoesNothing()
	{
		var a = W<panel_moonStone>();
		Host.Frame();
		// State 4 forbids interaction, so the altar keeps its stone, shows no prompt and plays no
		// sound.
		manager_state.gameState = 4;
		Use(a);
		Host.Frame();
		Assert.Equal(0, manager_state.gotMoonStone);
		Assert.True(a.moonStone.activeSelf);
		Assert.False(a.canInteract || Shown(btn[0]));
		Assert.Null(Heard());
	}

	garden_gate GardenGate() => W<garden_gate>(x => x.compass = Hidden("compass"));

	[Fact]
	public void CompassOpensTheGardenGate()
	{
		var pc = W<panel_compass>();
		var needle = W<compass>(x => x.target = Obj("target").transform);
		// The target lies at (-5, 0, 5), so the needle must face along (-1, 0, 1), within 0.01.
		needle.target.position = new Vector3(-5, 0, 5);
		var gg = GardenGate();
		Host.Frame();
		Use(pc);
		Host.Frame();
		Assert.Equal((1, 1), (manager_save.gotCompass, PlayerPrefs.GetInt("gotCompass")));
		Assert.False(pc.compassAltar.activeSelf);
		Assert.True(pc.compassPlayer.activeSelf);
		Assert.Same(snd.object_take, Heard());
		Assert.True(Vector3.Distance(needle.transform.forward.normalized, new Vector3(-1, 0, 1).normalized) < 0.01f);

		Use(gg);
		Assert.True(gg.compass.activeSelf);
		Wait(0.7f);
		Assert.Equal(1, Anim(gg.gate).playCount);
		// Opening the garden gate saves it, sets checkpoint 3 and respawn 6, and clears gotCompass
		// because the compass is placed in the gate.
		Assert.Equal((1, 1, 3, 3, 6, 0), (manager_save.gardenGateOpen, PlayerPrefs.GetInt("gardenGateOpen"), manager_save.checkpoint,
			PlayerPrefs.GetInt("checkpoint"), PlayerPrefs.GetInt("respawn"), PlayerPrefs.GetInt("gotCompass")));
		Assert.False(pc.compassAltar.activeSelf || pc.compassPlayer.activeSelf);

		Reload();
		var gg2 = GardenGate();
		Host.Frame();
		// After reload the gate is open and the compass is shown in it.
		Assert.Equal(1, Anim(gg2.gate).playCount);
		Assert.True(gg2.compass.activeSelf);
	}

	garden_pillar[] Pillars(garden_pillars pp, params int[] ids) =>
		ids.Select(i => W<garden_pillar>(p => { p.pillarID = i; p.puzzleManager = pp.gameObject; })).ToArray();

	[Fact]
	public void GardenPillarsAllLitOpenTheDoor()
	{
		var pp = W<garden_pillars>();
		var pl = Pillars(pp, 1, 2, 3, 4, 5);
		var panel = W<panel_puzzle>(p => { p.puzzleManager = pp.gameObject; p.puzzleCamera = pp.puzzleCamera; p.controller = pp.controller; });
		Host.Frame();
		// The puzzle object stays hidden until the panel opens the puzzle: Start plays in state 5,
		// and about two seconds later state 6.
		Assert.False(pp.gameObject.activeSelf);
		Use(panel);
		Assert.Equal(("Start", 5), (Anim(pp.puzzleCamera).lastPlayed, State));
		Assert.True(pp.puzzleCamera.activeSelf && !pp.controller.activeSelf);
		Wait(2.1f);
		Assert.Equal(6, State);
		Assert.True(pp.gameObject.activeSelf);

		// From all unlit, each pillar is toggled three times by clicking every pillar once, once
		// by itself and once by each neighbour, so all five end lit.
		foreach (var p in pl) Click(p);
		Host.Frame();
		Assert.Equal(5, State);
		Wait(2.1f);
		Assert.Equal("open", Anim(pp.door).lastPlayed);
		Assert.True(pp.door.GetComponent<AudioSource>().isPlaying);
		Wait(3f);
		Assert.Equal(6, State);

		// Clicking pillar 1 unlights pillars 1, 2 and 5, so the door closes while pillar 3 stays
		// lit.
		Click(pl[0]);
		Wait(2.1f);
		Assert.Equal("close", Anim(pp.door).lastPlayed);
		Wait(3f);
		Assert.Equal(6, State);
		Assert.True(pl[0].crystal.GetComponent<Renderer>().material.color.a <= 0f);
		Assert.True(pl[2].crystal.GetComponent<Renderer>().material.color.a >= 1f);

		Tap("Back");
		Assert.Equal("End", Anim(pp.puzzleCamera).lastPlayed);
		Wait(1.1f);
		Assert.Equal(0, State);
		Assert.True(pp.controller.activeSelf && fd.fadeOut);
		Assert.False(pp.puzzleCamera.activeSelf || pp.gameObject.activeSelf);
	}

	/// <summary>
	/// The pillars form a ring, so pillar 1's neighbours are 5 and 2 and pillar 5's are 4 and 1;
	/// each row is the lit pattern after one click from all unlit.
	/// </summary>
	[Theory, InlineData(1, "11001"), InlineData(2, "11100"), InlineData(3, "01110"), InlineData(4, "00111"), InlineData(5, "10011")]
	public void GardenPillar_TogglesItselfAndItsTwoNeighbours(int id, string lit)
	{
		var pp = W<garden_pillars>();
		var p = Pillars(pp, id)[0];
		Host.Frame();
		manager_state.gameState = 6;
		Click(p);
		Assert.Equal(lit, $"{garden_pillars.pillar1_state}{garden_pillars.pillar2_state}{garden_pillars.pillar3_state}{garden_pillars.pillar4_state}{garden_pillars.pillar5_state}");
		Assert.Same(snd.panel, Heard());
	}

	[Theory, InlineData(0), InlineData(1)]
	public void TriggerPuzzle_StartsOnlyWithTheMoonStone(int stone)
	{
		var tp = W<trigger_puzzle>();
		Host.Frame();
		manager_state.gotMoonStone = stone;
		tp.SendMessage("OnTriggerEnter", player);
		Wait(2.1f);
		// With the stone the puzzle opens into state 6 (1 × 6); without it nothing happens and
		// state stays 0.
		Assert.Equal((stone == 1, stone * 6), (tp.puzzleManager.activeSelf, State));
		Assert.Equal(stone == 1, tp.puzzleCamera.activeSelf);
	}

	[Fact]
	public void GardenMaze_DoorsToggleAndBackEnds()
	{
		var maze = W<garden_maze>();
		var d = W<garden_door>();
		Host.Frame();
		// A click in state 0 does nothing.
		Click(d);
		Wait(2.1f);
		Assert.Equal((0, 0), (Anim(d.door).playCount, State));
		manager_state.gameState = 6;
		Host.Press("Interact");
		d.SendMessage("OnMouseOver");
		// Hovering highlights the door and hides its own renderer; holding Interact through the
		// next frame opens it in state 5.
		Assert.True(d.highlight.activeSelf);
		Assert.False(d.door.GetComponent<Renderer>().enabled);
		Host.Frame();
		Host.Release("Interact");
		Assert.Equal(("open", 5), (Anim(d.door).lastPlayed, State));
		Wait(2.1f);
		Click(d);
		Wait(2.1f);
		// Clicking again in the puzzle closes the door, and state returns to 6.
		Assert.Equal(("close", 6), (Anim(d.door).lastPlayed, State));
		Tap("Back");
		Wait(1.1f);
		Assert.Equal(0, State);
		Assert.True(maze.controller.activeSelf);
		Assert.False(d.highlight.activeSelf);
	}

	panel_sphere[] SpherePanels() => Enumerable.Range(1, 5).Select(i => W<panel_sphere>(p => p.panelID = i)).ToArray();

	(sundial, garden_sundial_interactable, garden_sundial_interactable) Sundial(float rotation = 0)
	{
		var sd = W<sundial>(s => s.sundialRotation = rotation);
		var i1 = W<garden_sundial_interactable>(i => { i.sundial = sd.gameObject; i.interactableID = 1; });
		var i2 = W<garden_sundial_interactable>(i => { i.sundial = sd.gameObject; i.interactableID = 2; });
		return (sd, i1, i2);
	}

	[Fact]
	public void SphereOnPanel5AndSundialAtMinus30OpenTheGlassesDoor()
	{
		manager_save.gardenSphereLocation = 1;
		var ps = SpherePanels();
		var em = W<garden_emission>();
		em.emission.GetComponent<Renderer>().material.color = Color.clear;
		// acw and cw are the two interactables, IDs 1 and 2.
		var (sd, acw, cw) = Sundial();
		var gs = W<garden_sundial>(g => { g.puzzleCamera = sd.puzzleCamera; g.controller = sd.controller; });
		Host.Frame();
		// The sphere starts on panel 1, from gardenSphereLocation 1.
		Assert.True(ps[0].sphere.activeSelf);
		Use(ps[0]);
		Use(ps[1]);
		Assert.Equal((2, 2), (manager_save.gardenSphereLocation, PlayerPrefs.GetInt("gardenSphereLocation")));
		Wait(1f);
		// A second after the sphere is placed on panel 2, the emission has faded in above 0.4.
		Assert.True(em.emission.GetComponent<Renderer>().material.color.a > 0.4f);
		Use(ps[1]);
		Assert.Same(snd.object_take, Heard());
		Use(ps[4]);
		Host.Frame();
		Assert.Equal((5, 5), (manager_save.gardenSphereLocation, PlayerPrefs.GetInt("gardenSphereLocation")));
		Assert.True(ps[4].sphere.activeSelf && !ps[0].sphere.activeSelf);
		Wait(1.5f);
		Assert.True(em.emission.GetComponent<Renderer>().material.color.a <= 0f);
		// With the sphere on panel 5 but the sundial at 0 the door stays shut, and the emission
		// fades out.
		Assert.Equal(0, Anim(sd.glassesDoor).playCount);

		manager_state.gameState = 6;
		sd.puzzleCamera.SetActive(true);
		Click(acw);
		// One click turns the sundial by -15; a second click reaches -30, which with the sphere on
		// 5 completes it.
		Assert.Equal((-15f, 5), (sd.sundialRotation, State));
		Assert.True(sd.GetComponent<AudioSource>().isPlaying);
		Wait(2.1f);
		Click(acw);
		Wait(2.1f);
		Assert.Equal((5, 1, 1), (State, manager_save.gardenSundialComplete, PlayerPrefs.GetInt("gardenSundialComplete")));
		// Completion from the puzzle plays the animated cutscene; the door opens two seconds later
		// and its collider is on until play returns to state 6.
		Assert.True(sd.cutsceneCamera_animated.activeSelf && !sd.puzzleCamera.activeSelf);
		Assert.Equal("Start", Anim(sd.cutsceneCamera_animated).lastPlayed);
		Wait(2f);
		Assert.Equal("Open", Anim(sd.glassesDoor).lastPlayed);
		Assert.True(sd.glassesDoor.GetComponent<Collider>().enabled);
		Wait(6f);
		Assert.Equal(6, State);
		Assert.True(sd.puzzleCamera.activeSelf && !sd.cutsceneCamera_animated.activeSelf);
		Assert.False(sd.glassesDoor.GetComponent<Collider>().enabled);

		Click(cw);
		Wait(2.1f);
		// Turning back to -15 clears the completion, and the door closes within about ten seconds.
		Assert.Equal((0, 0), (manager_save.gardenSundialComplete, PlayerPrefs.GetInt("gardenSundialComplete")));
		Wait(8f);
		Assert.Equal(("Close", 6), (Anim(sd.glassesDoor).lastPlayed, State));
		Assert.True(sd.glassesDoor.GetComponent<Collider>().enabled);
		Tap("Back");
		Wait(1.3f);
		Assert.Equal(0, State);
		Assert.True(gs.controller.activeSelf);
		Assert.False(gs.puzzleCamera.activeSelf);
	}

	[Theory, InlineData(1, -90f), InlineData(2, 90f)]
	public void Sundial_StopsAtItsLimits(int side, float limit)
	{
		var (sd, acw, cw) = Sundial(limit);
		var i = side == 1 ? acw : cw;
		Host.Frame();
		manager_state.gameState = 6;
		i.SendMessage("OnMouseOver");
		Click(i);
		Wait(0.1f);
		// At the ±90 limit a click neither turns the dial nor plays its sound, and it drops the
		// highlight.
		Assert.Equal((limit, 6), (sd.sundialRotation, State));
		Assert.False(i.highlight.activeSelf);
		Assert.Equal(0, sd.GetComponent<AudioSource>().playCount);
	}

	[Fact]
	public void Sundial_AtMinus30OpensOnlyWithTheSphereOn5_FromTheWorldWithTheStaticCutscene()
	{
		manager_save.gardenSphereLocation = 4;
		var ps = SpherePanels();
		var sd = Sundial(-30).Item1;
		Host.Frame();
		Wait(1f);
		Assert.Equal(0, Anim(sd.glassesDoor).playCount);
		// The dial is already at -30, so moving the sphere from panel 4 to 5 opens the door from
		// the world with the static cutscene and no animated one.
		Use(ps[3]);
		Use(ps[4]);
		Wait(0.6f);
		Assert.Equal(5, State);
		Assert.True(sd.cutsceneCamera_static.activeSelf && !sd.controller.activeSelf);
		Assert.Equal("Open", Anim(sd.glassesDoor).lastPlayed);
		Assert.Null(Anim(sd.cutsceneCamera_animated).lastPlayed);
		Wait(4f);
		Assert.Equal(0, State);
		Assert.True(sd.controller.activeSelf && !sd.cutsceneCamera_static.activeSelf);
		Assert.False(sd.glassesDoor.GetComponent<Collider>().enabled);

		Reload();
		var sd2 = Sundial().Item1;
		Host.Frame();
		// Sundial() asks for rotation 0, but after reload the saved -30 and the open door come
		// back.
		Assert.Equal((-30f, "Open"), (sd2.sundialRotation, Anim(sd2.glassesDoor).lastPlayed));
		Assert.False(sd2.glassesDoor.GetComponent<Collider>().enabled);
	}

	windmill_weight Weight(Action<windmill_weight> set = null) => W<windmill_weight>(set);

	windmill_weight_interactable WeightStone(windmill_weight w, int id, GameObject stone) =>
		W<windmill_weight_interactable>(i => { i.windmill = w.gameObject; i.windmillStone = stone; i.stoneID = id; });

	[Fact]
	public void WindmillOfWeight()
	{
		// Stones at 300, 240 and 300 degrees.
		var w = Weight(x => { x.stone1Rotation = 300; x.stone2Rotation = 240; x.stone3Rotation = 300; });
		var s1 = WeightStone(w, 1, w.stone1);
		var s3 = WeightStone(w, 3, w.stone3);
		Host.Frame();
		manager_state.gameState = 6;
		s1.SendMessage("OnMouseOver");
		Assert.True(s1.GetComponent<Renderer>().enabled && !w.stone1.GetComponent<Renderer>().enabled);
		Click(s1);
		// Stone 1 turns itself and stone 2 by 60: 300 to 360 and 240 to 300; once the move ends,
		// 360 reads back as 0.
		Assert.Equal((5, 360f, 300f), (State, w.stone1Rotation, w.stone2Rotation));
		Assert.True(w.stone2.GetComponent<AudioSource>().isPlaying);
		Wait(3.1f);
		Assert.Equal((6, 0f), (State, w.stone1Rotation));
		Assert.Equal(0, manager_save.windmillWeight);
		Click(s3);
		Wait(3.1f);
		// Stone 3 turns itself and stone 2 from 300 to 360, so every stone reads 0 and the puzzle
		// is saved as solved.
		Assert.Equal((0f, 0f, 0f), (w.stone1Rotation, w.stone2Rotation, w.stone3Rotation));
		Assert.Equal((1, 1), (manager_save.windmillWeight, PlayerPrefs.GetInt("windmillWeight")));
		Wait(1f);
		Assert.True(w.wingsRotationSpeed > 1f);
		Click(s1);
		// Once solved, further clicks turn nothing.
		Assert.Equal(0f, w.stone1Rotation);

		manager_state.gameState = 0;
		manager_save.gotGlasses = 1;
		Use(w);
		Wait(0.2f);
		// With the glasses and the energy in place, using the windmill gives power-up 1 in state
		// 8, then the upgrade sequence; it ends in state 3 on the artifact screen with checkpoint
		// 5.
		Assert.Equal((8, 1, 1), (State, manager_save.gotPowerUp1, PlayerPrefs.GetInt("gotPowerUp1")));
		Assert.True(w.glassesUpgrade.activeSelf);
		Wait(1f);
		Assert.True(w.particles.isPlaying && w.glassesUpgrade.GetComponent<AudioSource>().isPlaying);
		Wait(8f);
		Assert.False(w.glassesUpgrade.activeSelf);
		Assert.Equal(1, Anim(w.gameObject).playCount);
		Assert.True(w.door.GetComponent<AudioSource>().isPlaying);
		Wait(1f);
		Assert.True(w.ui_windmill_artifactPower.activeSelf);
		Assert.Equal((3, 5, 5), (State, manager_save.checkpoint, PlayerPrefs.GetInt("checkpoint")));
		Assert.Same(snd.gotItem, Heard());

		Reload();
		var w2 = Weight(x => x.stone1Rotation = 120);
		Host.Frame();
		Assert.Equal(1, Anim(w2.gameObject).playCount);
		// After reload the solved puzzle forces stone 1 to 0, though 120 was asked for, and the
		// windmill offers no more interaction.
		Assert.Equal(0f, w2.stone1Rotation);
		Stay(w2);
		Assert.False(w2.canInteract || Shown(btn[0]));
	}

	[Theory, InlineData(0), InlineData(1)]
	public void WindmillOfWeight_SaysWhatIsMissing(int energy)
	{
		// Energy 0 leaves stone 1 at 60, unsolved; energy 1 leaves all stones at 0, which counts
		// as solved from the start.
		var w = Weight(x => x.stone1Rotation = 60 * (1 - energy));
		Host.Frame();
		Use(w);
		Wait(0.2f);
		Assert.Equal((3, energy, 0), (State, manager_save.windmillWeight, manager_save.gotPowerUp1));
		// Without energy the energy screen shows; with energy but no glasses, the device screen
		// shows.
		Assert.Equal(energy == 0, w.ui_windmill_energy.activeSelf);
		Assert.Equal(energy == 1, w.ui_windmill_device.activeSelf);
	}

	[Fact]
	public void WindmillOfFire()
	{
		manager_save.windmillWeight = 1;
		manager_save.gotGlasses = 1;
		// Stone 3 at 60 leaves the fire puzzle unsolved, so using the windmill only shows the
		// energy screen.
		var w = W<windmill_fire>(x => x.stone3Rotation = 60);
		var s1 = W<windmill_fire_interactable>(i => { i.windmill = w.gameObject; i.windmillStone = w.stone1; i.stoneID = 1; });
		var s2 = W<windmill_fire_interactable>(i => { i.windmill = w.gameObject; i.windmillStone = w.stone2; i.stoneID = 2; });
		Host.Frame();
		Use(w);
		Wait(0.2f);
		Assert.Equal(3, State);
		Assert.True(w.ui_windmill_energy.activeSelf);
		Assert.Equal(0, manager_save.gotPowerUp2);

		manager_state.gameState = 6;
		Click(s2);
		// Stone 2 turns stone 1 by -60, itself by +60 and stone 3 by -60; once the move ends,
		// stone 1's -60 reads back as 300.
		Assert.Equal((-60f, 60f, 0f), (w.stone1Rotation, w.stone2Rotation, w.stone3Rotation));
		Wait(3.1f);
		Assert.Equal(300f, w.stone1Rotation);
		Click(s1);
		Wait(3.1f);
		Assert.Equal((0f, 0f, 0f), (w.stone1Rotation, w.stone2Rotation, w.stone3Rotation));
		Assert.Equal((1, 1), (manager_save.windmillFire, PlayerPrefs.GetInt("windmillFire")));

		manager_state.gameState = 0;
		Use(w);
		// Using the solved windmill gives power-up 2 within about ten seconds and sets checkpoint
		// 7.
		Wait(10.2f);
		Assert.Equal((1, 1), (manager_save.gotPowerUp2, PlayerPrefs.GetInt("gotPowerUp2")));
		Assert.Equal(1, Anim(w.gameObject).playCount);
		Assert.True(w.ui_windmill_firePower.activeSelf);
		Assert.Equal((3, 7, 7), (State, manager_save.checkpoint, PlayerPrefs.GetInt("checkpoint")));

		Reload();
		var w2 = W<windmill_fire>();
		Host.Frame();
		Assert.Equal(1, Anim(w2.gameObject).playCount);
	}

	(artifacts, panel_weigth[], panel_openTemple[]) Temple() => (W<artifacts>(),
		Enumerable.Range(1, 4).Select(i => W<panel_weigth>(p => p.artifactID = i)).ToArray(),
		Enumerable.Range(1, 4).Select(i => W<panel_openTemple>(p => p.panelID = i)).ToArray());

	[Fact]
	public void FourArtifactsOpenTheTemple()
	{
		var (a, weights, panels) = Temple();
		Host.Frame();
		for (int k = 0; k < 4; k++)
		{
			Assert.Equal(0, Anim(a.gate).playCount);
			Assert.True(weights[k].artifact.activeSelf && panels[k].crystal_red.activeSelf);
			Use(weights[k]);
			// Taking artifact k + 1 sets gotArtifact and records it as the last taken.
			Assert.Equal((1, k + 1), (manager_state.gotArtifact, artifacts.lastArtifactTaken));
			Assert.Same(snd.artifact_take, Heard());
			Use(panels[k]);
			Host.Frame();
			Assert.Equal(0, manager_state.gotArtifact);
			Assert.False(weights[k].artifact.activeSelf);
			Assert.True(panels[k].artifact.activeSelf && panels[k].crystal_blue.activeSelf && !panels[k].crystal_red.activeSelf);
			// Placing it on panel k + 1 saves that panel as the artifact's location.
			Assert.Equal(k + 1, PlayerPrefs.GetInt($"artifact{k + 1}Location"));
		}
		Assert.Equal(1, Anim(a.gate).playCount);
		// The fourth artifact opens the temple gate and sets checkpoint 6.
		Assert.Equal((1, 1, 6, 6), (manager_save.openTempleEntranceOpen, PlayerPrefs.GetInt("openTempleEntranceOpen"), manager_save.checkpoint, PlayerPrefs.GetInt("checkpoint")));

		Reload();
		var (a2, weights2, panels2) = Temple();
		Host.Frame();
		Assert.Equal(1, Anim(a2.gate).playCount);
		// After reload every panel is active with its blue crystal and every scale is empty.
		Assert.True(panels2.All(p => p.activated && p.crystal_blue.activeSelf));
		Assert.True(weights2.All(w => !w.artifact.activeSelf));
	}

	[Fact]
	public void OpenPlatform_TurnsInState0_TorchIgnitesWithGlassesAndPowerUp2()
	{
		var p = W<openPlatform>(x => x.isTorch = true);
		p.fireLight.GetComponent<Light>().intensity = 0;
		Host.Frame();
		Use(p);
		// In state 0 the platform turns by 90 and both it and openTemple wait for the turn, so
		// standing in the trigger offers no prompt.
		Assert.Equal(90f, p.platformRotation);
		Assert.True(p.waitingRotation && openTemple.waitingRotation);
		Assert.True(p.platform.GetComponent<AudioSource>().isPlaying);
		Stay(p);
		Assert.False(p.canInteract || Shown(btn[0]));
		Wait(4.1f);
		Assert.False(p.waitingRotation || openTemple.waitingRotation);
		Assert.True(Math.Abs(p.yRotation - 90f) < 0.5f);

		manager_state.gameState = 2;
		Stay(p);
		// In state 2 the torch can be lit only once power-up 2 is held.
		Assert.False(p.canInteract);
		manager_save.gotPowerUp2 = 1;
		Use(p);
		Assert.True(p.isIgnited && p.fire.isPlaying && p.torch.GetComponent<AudioSource>().isPlaying);
		Assert.Same(snd.ignite, Heard());
		Wait(1f);
		Assert.True(p.fireLight.GetComponent<Light>().intensity > 1f);
		Assert.Equal(90f, p.platformRotation);
	}

	[Fact]
	public void OpenFrame_OpensOnlyAtTheCrystalPosition()
	{
		manager_save.crystalPosition = 2;
		var other = W<openFrame>(x => x.frameID = 1);
		var f = W<openFrame>(x => x.frameID = 2);
		Host.Frame();
		Use(other);
		Wait(0.2f);
		Assert.Equal(0, State);
		// Only the frame matching crystalPosition opens its screen.
		Assert.False(other.ui_frame.activeSelf);
		Use(f);
		Wait(0.2f);
		Assert.Equal(3, State);
		Assert.True(f.ui_frame.activeSelf && f.ui_frameBackground.activeSelf);
	}

	chest Chest(string trial) => W<chest>(c => c.trialID = trial);

	[Fact]
	public void ChestGivesTheEnergyBonus()
	{
		var c = Chest("Trial3");
		Host.Frame();
		Use(c);
		// The chest animates, then about a second later shows its screen in state 3; Trial3 is
		// saved as done and the bonus is 0.1.
		Assert.Equal(1, Anim(c.gameObject).playCount);
		Assert.True(c.GetComponent<AudioSource>().isPlaying && c.chestOpen);
		Wait(1.1f);
		Assert.Equal(3, State);
		Assert.True(c.ui_collected_enhancement.activeSelf);
		Assert.Same(snd.gotItem, Heard());
		Assert.Equal((0.1f, 0.1f, 1), (manager_save.energyRecoveryBonus, PlayerPrefs.GetFloat("energyRecoveryBonus"), PlayerPrefs.GetInt("Trial3")));
		manager_state.gameState = 0;
		Use(c);
		Wait(1.1f);
		// A second use plays nothing and leaves state 0.
		Assert.Equal((0, 1), (State, Anim(c.gameObject).playCount));
	}

	[Fact]
	public void Chest_BonusStepsByATenthUpTo1()
	{
		for (int i = 1; i <= 11; i++)
		{
			var c = Chest("Trial" + i);
			Host.Frame();
			manager_state.gameState = 0;
			Use(c);
			Wait(1.1f);
			// Each new trial chest adds 0.1 up to 1, so the eleventh still leaves 1.
			Assert.Equal(Math.Min(i, 10) / 10f, manager_save.energyRecoveryBonus);
		}
	}

	[Fact]
	public void TrialEntranceLeadsToTheTrialAndIsBlockedOnceDone()
	{
		var e = W<trial_entrance>(x => { x.trialToLoad = "Trial2"; x.trialID = 2; });
		Host.Frame();
		Stay(e);
		// In state 0 the entrance cannot be used; in state 2 its prompt shows.
		Assert.False(e.canInteract);
		manager_state.gameState = 2;
		Stay(e);
		Assert.True(Shown(btn[0]));
		Use(e);
		Assert.Equal(1, Anim(e.gate).playCount);
		Assert.False(e.block.activeSelf);
		Wait(2.1f);
		// About two seconds after the gate opens, the screen and the ambience fade; a few seconds
		// later Trial2 is loaded and lastTrial saved as 2.
		Assert.True(fd.fadeIn && e.soundManager_ambience.GetComponent<manager_soundAmbience>().fadeIn);
		Wait(2.5f);
		Assert.Equal(("Trial2", 2), (SceneManager.GetActiveScene().name, PlayerPrefs.GetInt("lastTrial")));

		// The scene load removed the shared objects, so they are built again inside the trial.
		Scene();
		manager_state.gameState = 0;
		var tr = W<trial>(x => x.steps = 2);
		tr.chest.AddComponent<trial_chest>().trialID = 2;
		var steps = new[] { 0, 1 }.Select(_ => W<trial_step>(s => s.puzzleManager = tr.gameObject)).ToArray();
		var door = W<trial_door>();
		Host.Frame();
		Assert.False(tr.chest.activeSelf);
		foreach (var s in steps) s.SendMessage("OnTriggerEnter", player);
		Host.Frame();
		// Stepping on both steps completes the trial, shows the chest and lights the steps.
		Assert.True(tr.complete && tr.chest.activeSelf && steps[1].stepLit.activeSelf);
		tr.chest.SendMessage("CompleteTrial");
		Use(door);
		Assert.True(fd.fadeIn);
		Wait(1.1f);
		Assert.True(door.GetComponent<AudioSource>().isPlaying);
		Wait(1.5f);
		Assert.Equal("World1", SceneManager.GetActiveScene().name);

		Fresh();
		var e2 = W<trial_entrance>(x => { x.trialToLoad = "Trial2"; x.trialID = 2; });
		Host.Frame();
		// In a new session the finished trial's entrance stays blocked, with no prompt and no gate
		// animation.
		Assert.True(e2.activated && e2.block.activeSelf);
		manager_state.gameState = 2;
		Use(e2);
		Wait(0.1f);
		Assert.False(Shown(btn[0]));
		Assert.Equal(0, Anim(e2.gate).playCount);
	}

	[Fact]
	public void TrialStep_TogglesOffUntilTheTrialIsComplete()
	{
		var tr = W<trial>(x => x.steps = 2);
		var steps = new[] { 0, 1 }.Select(_ => W<trial_step>(s => s.puzzleManager = tr.gameObject)).ToArray();
		Host.Frame();
		steps[0].SendMessage("OnTriggerEnter", player);
		Assert.Equal(1, tr.stepsActivated);
		Assert.Same(snd.step_enable, Heard());
		// Stepping on a lit step again unlights it while the trial is incomplete.
		steps[0].SendMessage("OnTriggerEnter", player);
		Host.Frame();
		Assert.Equal((0, 0), (tr.stepsActivated, steps[0].state));
		Assert.True(steps[0].stepUnlit.activeSelf && !steps[0].stepLit.activeSelf);
		Assert.Same(snd.step_disable, Heard());
		Assert.False(tr.complete);
		foreach (var s in steps) s.SendMessage("OnTriggerEnter", player);
		Host.Frame();
		steps[0].SendMessage("OnTriggerEnter", player);
		// Once complete, stepping on a lit step leaves it lit and the count at 2.
		Assert.Equal((true, 2, 1), (tr.complete, tr.stepsActivated, steps[0].state));
	}
}
