/*
 * Drives the World 2 and World 3 puzzle scripts by hand: each test builds only the objects a
 * script is wired to, runs a frame with Host.Frame, then plays the player through trigger messages
 * sent with one shared box collider and through Tap. Most tests follow the order build, frame,
 * interact, wait, then check. Wait sits between the actions and the checks so timed moves and
 * sequences can finish. The checks read positions, Animation play counts and last clips,
 * PlayerPrefs keys and static fields on manager_save, manager_state and the puzzle classes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// World 2, World 3 and the portals: gear temple, gear forest, mist garden, world 2 mechanisms, world 3 panels, final gates.
public class World2Tests : GameTest
{
	/// <summary>
	/// Collider passed as the other party of every trigger message below; xUnit makes a new class
	/// instance per test, so each test gets its own player object.
	/// </summary>
	readonly Collider player;
	GameObject sound;

	public World2Tests() { player = Obj("player").AddComponent<BoxCollider>(); }

	/// <summary>
	/// Looked up once and cached; Unity's bool test on the field also treats a destroyed object as
	/// missing, so it is fetched again in that case.
	/// </summary>
	GameObject Sound => sound ? sound : sound = Scenes.SoundManager().gameObject;

	/// <summary>
	/// Most puzzle parts are built with this, so code under test that plays a sound or animation on
	/// them finds both components, and the tests can read playCount and lastPlayed from the
	/// Animation.
	/// </summary>
	static GameObject Sounding(string name, Vector3 at = default)
	{
		var g = Obj(name);
		g.transform.position = at;
		g.AddComponent<AudioSource>();
		g.AddComponent<Animation>();
		return g;
	}

	static Animation Anim(GameObject g) => g.GetComponent<Animation>();
	/// <summary>
	/// Compares within a distance of 0.01 rather than exactly, so small float drift after a timed
	/// move does not fail the check.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, $"{actual} is not {expected}");
	static string Scene => SceneManager.GetActiveScene().name;

	/// <summary>
	/// Trigger callbacks are reached through SendMessage with the player collider as the argument.
	/// </summary>
	void Stay(Component c) => c.SendMessage("OnTriggerStay", player);
	void Enter(Component c) => c.SendMessage("OnTriggerEnter", player);
	void Exit(Component c) => c.SendMessage("OnTriggerExit", player);

	/// <summary>
	/// Stand in the trigger, press Interact, then leave, so the next action starts with the player
	/// outside this trigger again.
	/// </summary>
	void Interact(Component c)
	{
		Stay(c);
		Tap("Interact");
		Exit(c);
	}

	// Gear temple

	static gearTemple Temple(int blockAt)
	{
		// The block position is set both in PlayerPrefs and in the static manager_save field, so
		// either one the temple reads gives blockAt.
		PlayerPrefs.SetInt("gearBlockPosition", blockAt);
		manager_save.gearBlockPosition = blockAt;
		var t = Add<gearTemple>();
		// 38 locations with location i at (i, 0, 0); the tests use indexes 30, 36 and 37.
		t.targetLocation = Enumerable.Range(0, 38).Select(i => Sounding("location" + i, new Vector3(i, 0, 0))).ToArray();
		t.block = Sounding("block");
		t.gate = Sounding("gate");
		t.blockAudioComplete = Sounding("blockAudio");
		t.innerCircle = Sounding("innerCircle");
		t.outerCircle = Sounding("outerCircle");
		t.crystalParticles = Obj("particles").AddComponent<ParticleSystem>();
		return t;
	}

	/// <summary>
	/// All three neighbour slots name the same location, so the step sees the block as adjacent
	/// only when it sits at near; TempleStep(37, 36) reacts to a block at 36.
	/// </summary>
	static gearTemple_step TempleStep(int id, int near)
	{
		var s = Sounding("step" + id).AddComponent<gearTemple_step>();
		s.stepID = id;
		s.location1 = s.location2 = s.location3 = near;
		return s;
	}

	panel_gear Altar(bool holding, bool forest)
	{
		var a = Add<panel_gear>("altar");
		a.ui_button = Buttons();
		a.artifact = Obj("gearArtifact");
		a.holdingArtifact = holding;
		a.isForest = forest;
		a.soundManager = Sound;
		return a;
	}

	/// <summary>
	/// innerCircle is set, so presses turn the inner ring: the lever test sees innerCircleRotation
	/// change while outerCircleRotation stays 0.
	/// </summary>
	static gearTemple_lever Lever(gearTemple t)
	{
		var l = Sounding("lever").AddComponent<gearTemple_lever>();
		l.ui_button = Buttons();
		l.lever = l.gameObject;
		l.puzzleManager = t.gameObject;
		l.innerCircle = true;
		return l;
	}

	[Fact]
	public void StepNextToBlockMovesItToLocation37_OpensGateAndSavesCheckpoint9()
	{
		var t = Temple(36);
		var altar = Altar(true, false);
		var step = TempleStep(37, 36);
		Host.Frame();
		// Interacting the altar that holds the artifact first gives the player the gear artifact;
		// only then does the step at 37 move the block from its neighbour 36.
		Interact(altar);
		Stay(step);
		Wait(3f);
		Near(t.targetLocation[37].transform.position, t.block.transform.position);
		Assert.Equal(37, PlayerPrefs.GetInt("gearBlockPosition"));
		Assert.Equal(1, PlayerPrefs.GetInt("gearGateOpen"));
		Assert.Equal(9, PlayerPrefs.GetInt("checkpoint"));
		Assert.Equal(9, manager_save.checkpoint);
		Assert.Equal(1, Anim(t.block).playCount);
		Assert.Equal(1, Anim(t.gate).playCount);
	}

	[Theory]
	[InlineData(false, 36)]
	[InlineData(true, 30)]
	public void BlockMovesOnlyFromNeighbouringStepWhileHoldingGearArtifact(bool artifact, int blockAt)
	{
		// Case (false, 36): the block is next to the step but no artifact is held. Case (true,
		// 30): the artifact is held but the block is not at 36. Both leave the block, its saved
		// position and the gate untouched.
		var t = Temple(blockAt);
		var step = TempleStep(37, 36);
		manager_state.gotGearArtifact = artifact ? 1 : 0;
		Host.Frame();
		Stay(step);
		Wait(3f);
		Near(t.targetLocation[blockAt].transform.position, t.block.transform.position);
		Assert.Equal(blockAt, PlayerPrefs.GetInt("gearBlockPosition"));
		Assert.Equal(0, Anim(t.gate).playCount);
	}

	[Fact]
	public void LeverTurnsInnerCircle90AndWrapsAt360()
	{
		var t = Temple(1);
		var lever = Lever(t);
		Host.Frame();
		// Five quarter turns: 5 × 90 = 450, which wraps past 360 to 90. Each 6.1 s wait lets one
		// turn finish before the next press.
		for (int i = 0; i < 5; i++)
		{
			Interact(lever);
			Wait(6.1f);
		}
		Assert.Equal(90f, gearTemple.innerCircleRotation);
		Assert.Equal(0f, gearTemple.outerCircleRotation);
		Assert.InRange(t.innerCircleY, 90f, 90.5f);
		Assert.Equal(5, Anim(lever.gameObject).playCount);
	}

	[Fact]
	public void StepDescendsOnlyWhenItsSymbolLinesUp_AndRisesWhenTurnedAway()
	{
		var t = Temple(1);
		var lever = Lever(t);
		var inner = TempleStep(5, 4);
		var outer = TempleStep(6, 5);
		inner.isAnimated = outer.isAnimated = inner.innerCircleSymbol = outer.outerCircleSymbol = true;
		inner.circleRotation = outer.circleRotation = 90f;
		Host.Frame();
		// One inner turn brings the inner ring to 90, matching both steps' circleRotation, but
		// only the inner step follows that ring; the outer ring stays at 0, so the outer step
		// never plays.
		Interact(lever);
		Wait(6.1f);
		Assert.Equal("Descend", Anim(inner.gameObject).lastPlayed);
		Assert.Equal(0, Anim(outer.gameObject).playCount);
		// A second turn moves the ring on to 180, away from the step's 90, so the lowered step
		// plays Rise.
		Interact(lever);
		Wait(4.5f);
		Assert.Equal("Rise", Anim(inner.gameObject).lastPlayed);
	}

	[Fact]
	public void StepTurnedAwayBeforeItDescendsStaysRaised()
	{
		var t = Temple(1);
		var lever = Lever(t);
		var other = Lever(t);
		var step = TempleStep(5, 4);
		step.isAnimated = step.innerCircleSymbol = true;
		step.circleRotation = 90f;
		Host.Frame();
		Interact(lever);
		Wait(1f);
		// The second lever is pressed 1 s into the first turn; the ring moves on past 90 before
		// the step descends, so its one and only animation is Rise.
		Interact(other);
		Wait(10f);
		Assert.Equal(("Rise", 1), (Anim(step.gameObject).lastPlayed, Anim(step.gameObject).playCount));
	}

	[Fact]
	public void GearArtifactPlacedOnForestAltarSavesSecretAndOpensSecretGate()
	{
		var templeAltar = Altar(true, false);
		var forestAltar = Altar(false, true);
		var forest = Forest();
		Host.Frame();
		// Taking the artifact from the temple altar hides it there and sets gotGearArtifact;
		// placing it on the forest altar clears the flag, shows it there, saves the secret and
		// opens the secret gate once.
		Interact(templeAltar);
		Host.Frame();
		Assert.Equal(1, manager_state.gotGearArtifact);
		Assert.False(templeAltar.artifact.activeSelf);
		Assert.Equal(0, Anim(forest.secretGate).playCount);
		Interact(forestAltar);
		Host.Frame();
		Assert.Equal(0, manager_state.gotGearArtifact);
		Assert.True(forestAltar.artifact.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("gearForestSecret"));
		Assert.Equal(1, Anim(forest.secretGate).playCount);
		// Once filled, the forest altar shows no prompt button to a player standing in it.
		Stay(forestAltar);
		Assert.False(Shown(forestAltar.ui_button[0]));
	}

	// Gear forest

	static readonly int[] groupSize = { 6, 6, 5, 5, 11 };

	gearForest Forest()
	{
		var f = Add<gearForest>();
		f.wall1 = Sounding("wall1");
		f.wall2 = Sounding("wall2");
		f.wall3 = Sounding("wall3");
		f.gate = Sounding("gate");
		f.secretGate = Sounding("secretGate");
		var o = Enumerable.Range(1, 4).Select(i =>
		{
			var ob = Add<gearForest_obelisk>("obelisk" + i);
			ob.ui_button = Buttons();
			ob.obelisk = Sounding("stone" + i);
			ob.puzzleManager = f.gameObject;
			return ob.gameObject;
		}).ToArray();
		(f.obelisk1, f.obelisk2, f.obelisk3, f.obelisk4) = (o[0], o[1], o[2], o[3]);
		return f;
	}

	gearForest_pillar Pillar(int group, bool isTrue)
	{
		var p = Obj("pillar").AddComponent<gearForest_pillar>();
		p.gameObject.AddComponent<Renderer>();
		p.activatedPillar = Obj("activated");
		p.activatedPillar.AddComponent<Renderer>();
		(p.isJournal, p.isWall1, p.isWall2, p.isWall3, p.isStep) = (group == 0, group == 1, group == 2, group == 3, group == 4);
		p.isTrue = isTrue;
		p.soundManager = Sound;
		return p;
	}

	void StepOnGroup(int group)
	{
		// Fresh pillars are made on each call, so each is entered once; the frame after them lets
		// the forest react to the finished group.
		for (int i = 0; i < groupSize[group]; i++) Enter(Pillar(group, true));
		Host.Frame();
	}

	void Turn(GameObject obelisk, int times)
	{
		var o = obelisk.GetComponent<gearForest_obelisk>();
		for (int i = 0; i < times; i++)
		{
			Interact(o);
			// 2.1 s per press so one obelisk turn finishes before the next.
			Wait(2.1f);
		}
	}

	[Fact]
	public void TruePillarsOpenWallsInTurn_ObelisksAt180_90_0_270OpenGateAndSaveCheckpoint10()
	{
		var f = Forest();
		Host.Frame();
		// Journal group opens wall1, group 1 opens wall2, group 2 opens wall3; groups 3 and 4 are
		// also stepped on before the obelisks are turned.
		StepOnGroup(0);
		Assert.Equal(1, Anim(f.wall1).playCount);
		Assert.Equal(0, Anim(f.wall2).playCount);
		StepOnGroup(1);
		Assert.Equal(1, Anim(f.wall2).playCount);
		StepOnGroup(2);
		Assert.Equal(1, Anim(f.wall3).playCount);
		StepOnGroup(3);
		StepOnGroup(4);
		// Press counts give the angles in the test name at 90 per press: 2 → 180, 1 → 90, obelisk3
		// left at 0, 3 → 270; the gate stays shut until obelisk4 is set.
		Turn(f.obelisk1, 2);
		Turn(f.obelisk2, 1);
		Assert.Equal(0, Anim(f.gate).playCount);
		Turn(f.obelisk4, 3);
		Assert.Equal(1, Anim(f.gate).playCount);
		Assert.Equal(1, PlayerPrefs.GetInt("gearForestGateOpen"));
		Assert.Equal(10, PlayerPrefs.GetInt("checkpoint"));
		Assert.Equal(10, manager_save.checkpoint);
	}

	[Theory]
	[InlineData(4, 1)]
	[InlineData(8, 1)]
	[InlineData(1, 0)]
	public void GateNeedsObelisk3BackAt0(int obelisk3Turns, int gatePlays)
	{
		// 4 and 8 presses take obelisk3 to 360 and 720, which count as 0 and open the gate; 1
		// press leaves it at 90 and the gate stays shut even after 10 more seconds.
		var f = Forest();
		Host.Frame();
		for (int g = 0; g < 5; g++) StepOnGroup(g);
		Turn(f.obelisk1, 2);
		Turn(f.obelisk2, 1);
		Turn(f.obelisk3, obelisk3Turns);
		Turn(f.obelisk4, 3);
		Wait(10f);
		Assert.Equal(gatePlays, Anim(f.gate).playCount);
	}

	[Fact]
	public void FakePillarKeepsGroupIncompleteUntilSteppedOffAgain()
	{
		var f = Forest();
		var fake = Pillar(0, false);
		Host.Frame();
		// The fake pillar is stepped on first, so all six true journal pillars still leave the
		// group incomplete; stepping on the fake again switches it off, wall1 opens, and the
		// fake's object stays shown.
		Enter(fake);
		StepOnGroup(0);
		Assert.False(f.journalComplete);
		Assert.Equal(0, Anim(f.wall1).playCount);
		Enter(fake);
		Host.Frame();
		Assert.Equal(1, Anim(f.wall1).playCount);
		Assert.True(Shown(fake.gameObject));
	}

	// Mist garden

	static GameObject[] MistSteps(string name, int z) =>
		Enumerable.Range(0, 21).Select(i => { var s = Sounding(name + i, new Vector3(i * 0.1f, 0, z)); s.AddComponent<mistGarden_step>(); return s; }).ToArray();

	mistGarden_pillar MistPillar(int id)
	{
		var p = Sounding("mistPillar" + id).AddComponent<mistGarden_pillar>();
		p.pillarID = id;
		p.ui_button = Buttons();
		p.crystal = Obj("crystal");
		p.crystalLit = Obj("crystalLit");
		p.soundManager = Sound;
		return p;
	}

	mistGarden Garden()
	{
		var m = Add<mistGarden>();
		m.steps1 = MistSteps("a", 0);
		m.steps2 = MistSteps("b", 5);
		// stepUp is the index the up arrow sends a pillar to from that step; pillars start at 17
		// and 20, so one press lands them on 16 and 5.
		m.steps1[17].GetComponent<mistGarden_step>().stepUp = 16;
		m.steps2[20].GetComponent<mistGarden_step>().stepUp = 5;
		m.pillar1 = MistPillar(1).gameObject;
		m.pillar2 = MistPillar(2).gameObject;
		m.gate = Sounding("gate");
		m.gateCrystal = new[] { Obj("gateCrystal"), Obj("gateCrystalLit") };
		m.lightTrail1 = Obj("trail1");
		m.lightTrail2 = Obj("trail2");
		m.centerPillar1_crystal = new[] { Obj("center"), Obj("centerLit") };
		m.centerPillar2_glass = Sounding("glass");
		m.lightRay = Obj("lightRay");
		m.controller = Obj("controller");
		m.cutsceneCamera = Obj("cutsceneCamera");
		m.puzzleCamera = Sounding("puzzleCamera");
		m.fade = Scenes.Fade().gameObject;
		m.audioGate = Sounding("audioGate");
		m.audioLight = Sounding("audioLight");
		return m;
	}

	static mistGarden_arrow UpArrow(mistGarden m)
	{
		var a = Add<mistGarden_arrow>("arrowUp");
		a.arrow = Obj("arrow");
		a.highlight = Obj("highlight");
		a.puzzleManager = m.gameObject;
		a.arrowUp = true;
		return a;
	}

	void Carry(int pillar, mistGarden m)
	{
		// Picks a crystal up from a fresh source pillar with id 0, then sets it on pillar 1 or 2.
		Interact(MistPillarSource());
		Interact((pillar == 1 ? m.pillar1 : m.pillar2).GetComponent<mistGarden_pillar>());
	}

	mistGarden_pillar MistPillarSource()
	{
		var p = MistPillar(0);
		Host.Frame();
		return p;
	}

	[Fact]
	public void CrystalsOnBothPillars_ArrowMovesThemTo16And5_GateCutsceneAndCheckpoint11()
	{
		var m = Garden();
		var up = UpArrow(m);
		Host.Frame();
		Carry(1, m);
		Carry(2, m);
		Assert.True(m.pillar1.GetComponent<mistGarden_pillar>().holdingCrystal);
		// gameState 6 is the state in which the arrow acts; at 0 it moves nothing.
		manager_state.gameState = 6;
		up.SendMessage("OnMouseDown");
		// After 2 s both pillars stand on their target steps, the gate is saved open with
		// checkpoint 11 and gameState is 5; 14 s later the gate has played, its lit crystal shows,
		// gameState is back to 0 and the controller is on again.
		Wait(2f);
		Near(m.steps1[16].transform.position, m.pillar1.transform.position);
		Near(m.steps2[5].transform.position, m.pillar2.transform.position);
		Assert.Equal(11, PlayerPrefs.GetInt("checkpoint"));
		Assert.Equal(1, PlayerPrefs.GetInt("mistGardenGateOpen"));
		Assert.Equal(5, manager_state.gameState);
		Wait(14f);
		Assert.Equal(1, Anim(m.gate).playCount);
		Assert.True(m.gateCrystal[1].activeSelf);
		Assert.Equal(0, manager_state.gameState);
		Assert.True(m.controller.activeSelf);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void GateNeedsBothCrystals(int pillar)
	{
		var m = Garden();
		var up = UpArrow(m);
		Host.Frame();
		// Only one pillar gets a crystal, so the arrow press opens nothing and gameState stays 6.
		Carry(pillar, m);
		manager_state.gameState = 6;
		up.SendMessage("OnMouseDown");
		Wait(5f);
		Assert.Equal(0, PlayerPrefs.GetInt("mistGardenGateOpen"));
		Assert.Equal(6, manager_state.gameState);
	}

	[Fact]
	public void ArrowOutsidePuzzleViewMovesNothing()
	{
		var m = Garden();
		var up = UpArrow(m);
		Host.Frame();
		// gameState is still 0 here, so hover and click are both ignored and the pillars keep
		// their start locations.
		up.SendMessage("OnMouseOver");
		up.SendMessage("OnMouseDown");
		Wait(1f);
		Assert.Equal(17, mistGarden.pillar1Location);
		Assert.Equal(20, mistGarden.pillar2Location);
		Assert.Equal(0, manager_state.gameState);
	}

	[Fact]
	public void BackEndsPillarPuzzle()
	{
		var p = Add<mistGarden_pillars>();
		p.controller = Obj("controller");
		p.controller.SetActive(false);
		p.fade = Scenes.Fade().gameObject;
		p.puzzleCamera = Sounding("puzzleCamera");
		p.soundManager = Sound;
		Host.Frame();
		manager_state.gameState = 6;
		// With gameState 6, Back plays End on the puzzle camera; 1.1 s later the state is 0, the
		// controller is back on and the puzzle camera is off.
		Tap("Back");
		Assert.Equal("End", Anim(p.puzzleCamera).lastPlayed);
		Wait(1.1f);
		Assert.Equal(0, manager_state.gameState);
		Assert.True(p.controller.activeSelf);
		Assert.False(p.puzzleCamera.activeSelf);
	}

	/// <summary>
	/// Three platforms with ids 0 to 2 that all share one controller.
	/// </summary>
	mistGarden_platform[] Platforms(GameObject controller) => Enumerable.Range(0, 3).Select(i =>
	{
		var p = Sounding("platform" + i).AddComponent<mistGarden_platform>();
		p.platformID = i;
		p.interactable = Obj("interactable" + i);
		p.controller = controller;
		return p;
	}).ToArray();

	[Fact]
	public void PlatformsRiseInOrderCarryingThePlayer()
	{
		var controller = Obj("controller");
		var ps = Platforms(controller);
		Host.Frame();
		// At start only platform 0 offers its interactable.
		Assert.True(ps[0].interactable.activeSelf);
		Assert.False(ps[1].interactable.activeSelf);
		Enter(ps[0]);
		Wait(1.5f);
		// Risen to a local y of 0 at one decimal place, with the controller parented to it so it
		// carries the player; the next platform's interactable then shows.
		Assert.Equal(0f, ps[0].transform.localPosition.y, 1);
		Assert.Same(ps[0].transform, controller.transform.parent);
		Assert.True(ps[1].interactable.activeSelf);
		Exit(ps[0]);
		Enter(ps[1]);
		Wait(1.5f);
		Assert.Equal(0f, ps[1].transform.localPosition.y, 1);
		// platformEnabled counts the platforms raised in order, 2 after both.
		Assert.Equal(2, mistGarden.platformEnabled);
	}

	[Fact]
	public void PlatformEnteredOutOfOrderResetsSequence()
	{
		var ps = Platforms(Obj("controller"));
		Host.Frame();
		Enter(ps[0]);
		Exit(ps[0]);
		// Platform 2 entered when only platform 0 is done: the count drops to 0, platform 2 stays
		// lowered below -2.4 and platform 0's interactable is shown again.
		Enter(ps[2]);
		Wait(1.5f);
		Assert.Equal(0, mistGarden.platformEnabled);
		Assert.Equal(0, ps[2].state);
		Assert.True(ps[2].transform.localPosition.y < -2.4f);
		Assert.True(ps[0].interactable.activeSelf);
	}

	// World 2 mechanisms

	[Fact]
	public void MovingPillarCarriesPlayer_ResetButtonSendsItBack()
	{
		Add<world2>();
		var pillar = Sounding("movingPillar").AddComponent<world2_movingPillar>();
		// Two stops: the origin and z = 10; the moving pillar starts at the first.
		pillar.location = new[] { Obj("from").transform, Sounding("to", new Vector3(0, 0, 10)).transform };
		pillar.controller = Obj("controller");
		pillar.controller.transform.position = new Vector3(0, 1, 0);
		var button = Sounding("resetButton").AddComponent<world2_resetButton>();
		button.button = Obj("button");
		button.buttonEnable = new AudioClip();
		Host.Frame();
		Enter(pillar);
		Wait(3f);
		Near(new Vector3(0, 0, 10), pillar.transform.position);
		// The controller keeps its 1-unit offset above the pillar because it rides parented; Exit
		// then unparents it.
		Near(new Vector3(0, 1, 10), pillar.controller.transform.position);
		Exit(pillar);
		Assert.Null(pillar.controller.transform.parent);
		// The reset button sends the pillar back to location 0 within 2.5 s, sinks its button
		// below -0.1 and plays buttonEnable once.
		Enter(button);
		Wait(2.5f);
		Near(Vector3.zero, pillar.transform.position);
		Assert.Equal(0, pillar.currentLocation);
		Assert.True(button.button.transform.localPosition.y < -0.1f);
		Assert.Same(button.buttonEnable, button.GetComponent<AudioSource>().lastOneShot);
	}

	[Fact]
	public void PushedTorchReachesMazeEnd_CompletesAndSaves()
	{
		var torch = Sounding("torch", new Vector3(0, 0, 400)).AddComponent<world2_torch>();
		torch.targetLocation = Obj("mazeEnd").transform;
		torch.targetLocation.position = new Vector3(0, 0, 410);
		torch.finalSound = new AudioClip();
		Host.Frame();
		// Without the player touching it the torch stays at z = 400.
		Wait(1f);
		Assert.Equal(400f, torch.transform.position.z);
		// A single Stay message is enough; within 8 s the torch reaches the target at 410, marks
		// itself complete, plays finalSound and saves the maze gate as open.
		Stay(torch);
		Wait(8f);
		Assert.True(torch.complete);
		Assert.True(torch.transform.position.z >= 409f);
		Assert.Same(torch.finalSound, torch.GetComponent<AudioSource>().lastOneShot);
		Assert.Equal(1, manager_save.world2MazeGateOpen);
		Assert.Equal(1, PlayerPrefs.GetInt("world2MazeGateOpen"));
	}

	// World 3 and portals

	panel_world3 World3Panel(int id)
	{
		var p = Add<panel_world3>("panel" + id);
		p.panelID = id;
		p.ui_button = Buttons();
		p.bridge = Sounding("bridge");
		p.crystalNormal = Obj("crystalNormal");
		p.crystalLit = Obj("crystalLit");
		p.crystal = Sounding("crystal");
		p.soundManager = Sound;
		return p;
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	public void PanelLightsCrystalRaisesBridgeAndIsSavedPerPanel(int id)
	{
		var p = World3Panel(id);
		Host.Frame();
		Interact(p);
		Wait(3f);
		Assert.True(p.crystalLit.activeSelf);
		Assert.False(p.crystalNormal.activeSelf);
		Assert.Equal(1, Anim(p.bridge).playCount);
		Assert.Equal(1, PlayerPrefs.GetInt("world3_panel" + id));
		// Loading World3 and building the panels again checks that each panel's state comes back
		// from its own PlayerPrefs key.
		SceneManager.LoadScene("World3");
		Host.Frame();
		var reloaded = World3Panel(id);
		// id % 4 + 1 always gives a different panel in 1..4: 1 → 2, 4 → 1.
		var other = World3Panel(id % 4 + 1);
		Host.Frame();
		// The saved panel starts activated and lit, and its bridge has played once during setup.
		Assert.True(reloaded.activated && reloaded.crystalLit.activeSelf);
		Assert.Equal(1, Anim(reloaded.bridge).playCount);
		Assert.False(other.activated);
	}

	[Fact]
	public void FallingReloadsWorld3()
	{
		var r = Add<world3Respawn>();
		r.fade = Scenes.Fade().gameObject;
		r.soundManager_ambience = Scenes.Ambience().gameObject;
		Host.Frame();
		// Entering the fall trigger starts the fade; after 2.1 s World3 is the active scene again.
		Enter(r);
		Assert.True(r.fade.GetComponent<fade>().fadeIn);
		Wait(2.1f);
		Assert.Equal("World3", Scene);
	}

	[Theory]
	[InlineData(1, "Ending")]
	[InlineData(2, "Portal3")]
	public void GlassesOnAltarDecideWhereFinalGateLeads(int interacts, string scene)
	{
		// The glasses are owned in both manager_save and PlayerPrefs before the altar starts, yet
		// the altar shows none until they are placed.
		manager_save.gotGlasses = 1;
		PlayerPrefs.SetInt("gotGlasses", 1);
		var altar = Add<portal3_altar>();
		altar.ui_button = Buttons();
		altar.glasses = Obj("glasses");
		altar.altarLight = Obj("altarLight");
		altar.altarLight.AddComponent<Renderer>();
		altar.soundManager = Sound;
		var gate = Add<finalGate_Portal3>();
		gate.fade = Scenes.Fade().gameObject;
		gate.soundManager_ambience = Scenes.Ambience().gameObject;
		Host.Frame();
		Assert.False(altar.glasses.activeSelf);
		Interact(altar);
		Host.Frame();
		// Placing the glasses clears the saved gotGlasses and shows them on the altar.
		Assert.Equal(0, PlayerPrefs.GetInt("gotGlasses"));
		Assert.True(altar.glasses.activeSelf);
		// Only the Portal3 case interacts a second time; with the glasses left on the altar the
		// gate leads to Ending.
		if (interacts == 2) Interact(altar);
		Enter(gate);
		// gameState is 8 as soon as the gate is entered, before the scene load 2.6 s later.
		Assert.Equal(8, manager_state.gameState);
		Wait(2.6f);
		Assert.Equal(scene, Scene);
	}

	[Fact]
	public void FinalGateSavesRespawnAndLoadsNextScene()
	{
		var gate = Add<finalGate>();
		gate.levelToLoad = "World3";
		gate.respawn = 2;
		gate.fade = Scenes.Fade().gameObject;
		gate.soundManager_ambience = Scenes.Ambience().gameObject;
		Host.Frame();
		Enter(gate);
		// Entering starts the screen and ambience fades; after 2.6 s the respawn value is saved
		// and levelToLoad is the active scene.
		Assert.True(gate.fade.GetComponent<fade>().fadeIn);
		Assert.True(gate.soundManager_ambience.GetComponent<manager_soundAmbience>().fadeIn);
		Wait(2.6f);
		Assert.Equal(2, PlayerPrefs.GetInt("respawn"));
		Assert.Equal("World3", Scene);
	}
}
