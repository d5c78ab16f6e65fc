/*
 * Exercises the first-person player toolkit by building objects with components, driving input
 * through Host presses, axes, key taps and frames, and checking positions, the static FPCStatusJS
 * flags, drawn GUI labels and component states. Build assembles the rig the movement tests share:
 * the player, fly and swim scripts, a sound player with three audio sources, the underwater and
 * lens planes on the camera, and one fading bar each for fly and swim. Time passes only through
 * Wait and Host.Frame, so the numeric ranges in the assertions are tolerances around per-second
 * rates.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The player toolkit: fly, swim, status windows, bars and overlays, refraction, terrain, cursor, screenshot, caught objects.
public class ToolkitTests : GameTest
{
	/// <summary>
	/// Assigned only by Build, so tests that skip Build leave these null.
	/// </summary>
	GameObject player, cam;
	FPCCharacterMotorJS motor;
	FPCFlyJS fly;
	FPCSwimJS swim;
	FPCSoundPlayerJS sounds;
	Renderer underwater, lens;

	// The player as the scene holds it, standing on (or swimming above) ground whose top is at groundTop.
	void Build(float groundTop = 0f)
	{
		var ground = Add<BoxCollider>("ground");
		// The box is one unit tall, so centring it half a unit below groundTop puts its top face
		// exactly at groundTop; 200 units on x and z keep it under the player for every distance
		// the tests travel.
		ground.transform.position = new Vector3(0, groundTop - 0.5f, 0);
		ground.transform.localScale = new Vector3(200, 1, 200);
		player = Scenes.Player();
		cam = Camera.main.gameObject;
		// A trigger collider on the camera lets the dive tests send it to the water surface's
		// trigger messages as the player's head.
		cam.AddComponent<BoxCollider>().isTrigger = true;
		motor = player.GetComponent<FPCCharacterMotorJS>();
		fly = player.AddComponent<FPCFlyJS>();
		swim = player.AddComponent<FPCSwimJS>();
		var s = Obj("Sounds", player);
		sounds = s.AddComponent<FPCSoundPlayerJS>();
		sounds.rocketAS = s.AddComponent<AudioSource>();
		sounds.flyAirAS = s.AddComponent<AudioSource>();
		sounds.waterAS = s.AddComponent<AudioSource>();
		Scenes.Fill(sounds);
		s.AddComponent<FPCSoundManagerJS>();
		// The underwater plane starts disabled; the dive test expects going under to enable it and
		// surfacing to disable it again.
		underwater = Add<Renderer>("UnderWaterPlane", cam);
		underwater.enabled = false;
		underwater.gameObject.AddComponent<FPCOceanTexMovementJS>();
		Add<AudioSource>("underwaterSound", underwater.gameObject);
		lens = Add<Renderer>("WaterDropScreen", cam);
		lens.gameObject.AddComponent<FPCDirtyLensEffectJS>();
		lens.gameObject.AddComponent<FPCAnimatedRendererJS>();
		fly.FlyGUI = Bar();
		swim.SwimGUI = Bar();
	}

	static Slider Bar()
	{
		// Each bar is a Slider with a fader and an Image child whose alpha shows whether the bar
		// has faded in or out.
		var bar = Add<Slider>("bar");
		bar.gameObject.AddComponent<FPCSliderFaderJS>();
		Add<Image>("fill", bar.gameObject);
		return bar;
	}

	/// <summary>
	/// Reads the first Image under the bar, the fill added by Bar.
	/// </summary>
	static float Alpha(Slider bar) => bar.GetComponentInChildren<Image>().color.a;

	static Collider Water(string tag)
	{
		// Centred at y -5 and 20 units tall, the box spans y -15 to 5, so it encloses a player
		// standing on ground at -10 or -3; the tag is set to the name, and the tests use "Water"
		// for entering and "WaterTrigger" for the swim check.
		var water = Add<BoxCollider>(tag);
		water.transform.position = new Vector3(0, -5, 0);
		water.transform.localScale = new Vector3(200, 20, 200);
		water.isTrigger = true;
		water.tag = tag;
		return water;
	}

	// The water surface: its renderer, the reverse plane seen from below, and the underwater script.
	static FPCUnderwaterJS Surface()
	{
		var surface = Add<FPCUnderwaterJS>("WaterPlane");
		surface.gameObject.AddComponent<Renderer>();
		Add<Renderer>("ReverseWater", surface.gameObject);
		return surface;
	}

	/// <summary>
	/// DeltaAngle maps the 0 to 360 euler roll onto -180 to 180, so a camera tilted to 355 degrees
	/// reads -5.
	/// </summary>
	float Roll => Mathf.DeltaAngle(0, cam.transform.localEulerAngles.z);

	static void TapKey(KeyCode key)
	{
		// The key is held for exactly one frame, so a toggle on F5, F6 or F8 fires once.
		Host.Press(key);
		Host.Frame();
		Host.Release(key);
	}

	// Fly
	[Fact]
	public void FlyTogglesRocketFlightThatDrainsFuelRollsTheCameraAndFadesTheBar()
	{
		Build();
		fly.flyType = FlyingType.ROCKET2;
		Wait(1);
		// Before any flight the fuel bar is fully faded out.
		Assert.Equal(0f, Alpha(fly.FlyGUI));
		Tap("Fly");
		Assert.True(FPCStatusJS.isFlying);
		Assert.False(motor.enabled);
		Host.Press("Rocket");
		Host.SetAxis("Horizontal", 1);
		Wait(2);
		Assert.True(player.transform.position.x > 2);
		// Two seconds of thrust take the bar from its full 20 to about 18, roughly one unit of
		// fuel per second.
		Assert.InRange(fly.FlyGUI.value, 17.5f, 18.5f);
		Assert.Equal(1f, Alpha(fly.FlyGUI));
		Assert.True(sounds.rocketAS.isPlaying);
		// Strafing right while flying banks the camera by more than 5 degrees to the negative
		// side.
		Assert.True(Roll < -5);
		Host.Release("Rocket");
		Host.SetAxis("Horizontal", 0);
		Tap("Fly");
		Assert.False(FPCStatusJS.isFlying);
		Assert.True(motor.enabled);
		Assert.False(sounds.rocketAS.isPlaying);
		// Leaving flight levels the camera at once; four idle seconds then refill the bar to 20
		// and fade it out.
		Assert.Equal(0f, Roll);
		Wait(4);
		Assert.Equal(20f, fly.FlyGUI.value);
		Assert.Equal(0f, Alpha(fly.FlyGUI));
	}

	/// <summary>
	/// Each row gives the mode, the control held and whether the player should end more than 1 unit
	/// forward and more than 2 units up: FLOW and ROCKET2 go forward on Vertical, ROCKET goes
	/// forward on Rocket but not on Vertical, and ROCKET2 climbs on Rocket without moving forward.
	/// </summary>
	[Theory]
	[InlineData(FlyingType.FLOW, "Vertical", true, false)]
	[InlineData(FlyingType.ROCKET, "Rocket", true, false)]
	[InlineData(FlyingType.ROCKET, "Vertical", false, false)]
	[InlineData(FlyingType.ROCKET2, "Vertical", true, false)]
	[InlineData(FlyingType.ROCKET2, "Rocket", false, true)]
	public void EachFlyModeMovesByItsOwnControls(FlyingType mode, string control, bool forward, bool up)
	{
		Build();
		fly.flyType = mode;
		// With gravity off, only the held control can move the player, so a fall cannot hide or
		// fake a climb.
		fly.useGravity = false;
		Wait(0.5f);
		Tap("Fly");
		if (control == "Rocket") Host.Press(control);
		else Host.SetAxis(control, 1);
		Wait(2);
		Vector3 p = player.transform.position;
		Assert.Equal((forward, up), (p.z > 1, p.y > 2));
		Assert.True(FPCStatusJS.isFlying);
	}

	[Fact]
	public void Rocket2ClimbsNoFasterThanItsMaxSpeed()
	{
		Build();
		fly.flyType = FlyingType.ROCKET2;
		fly.rocket2Values.maxSpeed = 2;
		Wait(0.5f);
		Tap("Fly");
		Host.Press("Rocket");
		Wait(3);
		// With maxSpeed 2, the vertical velocity after three seconds of thrust must sit at the
		// cap; the 0.001 above 2 allows for rounding.
		Assert.InRange(player.GetComponent<CharacterController>().velocity.y, 1.9f, 2.001f);
	}

	[Fact]
	public void LandingEndsFlight()
	{
		Build();
		fly.flyType = FlyingType.ROCKET2;
		// Gravity 5 pulls the player back down after thrust stops; one second later flight still
		// holds, and landing within four more seconds ends it and hands control back to the motor.
		fly.gravity = 5;
		Wait(0.5f);
		Tap("Fly");
		Host.Press("Rocket");
		Wait(1.5f);
		Host.Release("Rocket");
		Assert.True(player.transform.position.y > 2);
		Wait(1);
		Assert.True(FPCStatusJS.isFlying);
		Wait(4);
		Assert.False(FPCStatusJS.isFlying);
		Assert.True(motor.enabled);
	}

	[Fact]
	public void RunningOutOfFuelEndsFlight()
	{
		Build();
		fly.flyType = FlyingType.ROCKET2;
		// flyTime 1 is one second of fuel: half a second in the player still flies, and by one and
		// a half seconds the tank is empty and flight ends.
		fly.flyTime = 1;
		Wait(0.5f);
		Tap("Fly");
		Host.Press("Rocket");
		Host.SetAxis("Horizontal", 1);
		Wait(0.5f);
		Assert.True(FPCStatusJS.isFlying);
		Wait(1);
		Assert.False(FPCStatusJS.isFlying);
		Assert.True(motor.enabled);
	}

	// A harmless mistake: Fly pressed while swimming is ignored.
	[Fact]
	public void FlyIsIgnoredWhileSwimming()
	{
		// Ground ten units down leaves the player floating inside the water box.
		Build(-10);
		Host.Frame();
		player.SendMessage("OnTriggerStay", Water("WaterTrigger"));
		Assert.True(FPCStatusJS.isSwimming);
		Tap("Fly");
		// Swimming has already switched the motor off, so nothing may turn on: not flying, fly
		// script inactive, motor still off.
		Assert.False(FPCStatusJS.isFlying || fly.isActive || motor.enabled);
	}

	// Fly status window
	[Fact]
	public void FlyStatusWindowShowsTheModeItsToolbarSetsAndF8HidesItWithTheCursor()
	{
		Build();
		Add<FPCCursorManagerJS>("Cursor");
		player.AddComponent<FPCFlyStatusGUIJS>().manageMouseCursor = true;
		Host.Frame();
		Assert.Contains("Fly Mode: Flow", Host.drawnLabels);
		Assert.True(Cursor.visible);
		// Value 2 at the toolbar's rect selects ROCKET2; two frames let the choice apply and the
		// label redraw.
		Host.GiveGUI(new Rect(20, 90, 180, 20), 2);
		Host.Frame();
		Host.Frame();
		Assert.Equal(FlyingType.ROCKET2, fly.flyType);
		Assert.Contains("Fly Mode: Rocket2", Host.drawnLabels);
		// With manageMouseCursor set, F8 hides both the window and the cursor.
		TapKey(KeyCode.F8);
		Assert.Empty(Host.drawnLabels);
		Assert.False(Cursor.visible);
	}

	[Fact]
	public void FlyStatusSlidersTuneOnlyWhileNotFlying()
	{
		Build();
		Add<FPCCursorManagerJS>("Cursor");
		player.AddComponent<FPCFlyStatusGUIJS>();
		// The gravity slider's rect: a value fed there before Fly is kept, but the same slider is
		// ignored once flying, so gravity stays 1.5.
		var gravity = new Rect(20, 160, 180, 10);
		Host.GiveGUI(gravity, 1.5f);
		Host.Frame();
		Assert.Equal(1.5f, fly.gravity);
		Tap("Fly");
		Host.GiveGUI(gravity, 0.2f);
		Host.Frame();
		Assert.Equal(1.5f, fly.gravity);
	}

	// Swim and dive
	[Fact]
	public void WaterSwitchesSwimmingAndDivingWithFogAndPlanes()
	{
		Build(-10);
		var surface = Surface();
		// The reverse plane is the surface's only child, seen from below while diving.
		var reverse = surface.transform.GetChild(0).GetComponent<Renderer>();
		var splash = Add<ParticleSystem>("splash").gameObject;
		splash.AddComponent<Renderer>();
		splash.AddComponent<FPCOceanTexMovementJS>();
		swim.watersplashEffect = splash;
		Host.Frame();
		player.SendMessage("OnTriggerEnter", Water("Water"));
		player.SendMessage("OnTriggerStay", Water("WaterTrigger"));
		Assert.True(FPCStatusJS.isInWater && FPCStatusJS.isSwimming);
		Assert.False(motor.enabled);
		Assert.Same(sounds.waterInClip, sounds.waterAS.lastOneShot);
		var head = cam.GetComponent<Collider>();
		// The camera's collider entering the surface trigger is the head going under, which turns
		// swimming into diving.
		surface.SendMessage("OnTriggerEnter", head);
		Assert.True(FPCStatusJS.isDiving && !FPCStatusJS.isSwimming);
		Assert.True(RenderSettings.fog);
		Assert.Equal(surface.fogColor, RenderSettings.fogColor);
		Assert.True(underwater.enabled && reverse.enabled && !surface.GetComponent<Renderer>().enabled);
		Assert.True(underwater.GetComponentInChildren<AudioSource>().isPlaying);
		surface.SendMessage("OnTriggerExit", head);
		Assert.True(FPCStatusJS.isSwimming && !FPCStatusJS.isDiving);
		Assert.False(RenderSettings.fog || underwater.enabled || reverse.enabled);
		Assert.True(lens.enabled);
		// Surfacing leaves a copy of the splash under the player; a frame later each of its
		// components must belong to it, and its texture offset must have moved, so the copied
		// texture mover runs.
		var copy = player.transform.Cast<Transform>().Single(t => t.name == "splash").gameObject;
		Host.Frame();
		Assert.All(copy.GetComponents<Component>(), c => Assert.Same(copy, c.gameObject));
		Assert.NotEqual(Vector2.zero, copy.GetComponent<Renderer>().material.mainTextureOffset);
	}

	[Fact]
	public void DivingDrainsOxygenThenHealth()
	{
		Build(-10);
		swim.diveTime = 1;
		swim.healthSubtract = 10;
		var surface = Surface();
		Wait(0.5f);
		surface.SendMessage("OnTriggerEnter", cam.GetComponent<Collider>());
		Wait(0.5f);
		// diveTime 1 gives one second of air: after half a second the bar reads about 0.5 and
		// health is still 100.
		Assert.InRange(swim.SwimGUI.value, 0.4f, 0.6f);
		Assert.Equal(100, FPCStatusJS.health);
		Wait(2.6f);
		Assert.Equal(0f, swim.SwimGUI.value);
		Assert.Equal(1f, Alpha(swim.SwimGUI));
		// Once the air is gone, health falls in steps of healthSubtract 10; 60 to 80 allows two to
		// four steps in the remaining time.
		Assert.InRange(FPCStatusJS.health, 60, 80);
		Assert.Same(sounds.drownHurtClip, sounds.waterAS.lastOneShot);
	}

	[Fact]
	public void GroundUnderASwimmerEndsSwimming()
	{
		Build(-3);
		var trigger = Water("WaterTrigger");
		Host.Frame();
		player.SendMessage("OnTriggerStay", trigger);
		Assert.True(FPCStatusJS.isSwimming);
		// Ground at -3 makes the water shallow; repeating the swim check for 150 frames gives the
		// swimmer time to meet the ground and return control to the motor.
		for (int i = 0; i < 150; i++)
		{
			player.SendMessage("OnTriggerStay", trigger);
			Host.Frame();
		}
		Assert.False(FPCStatusJS.isSwimming);
		Assert.True(motor.enabled);
	}

	[Fact]
	public void LinearSwimmingSpeedsUpFromMinimumTowardMinimumPlusMaximum()
	{
		Build(-10);
		Host.Frame();
		player.SendMessage("OnTriggerStay", Water("WaterTrigger"));
		Host.SetAxis("Vertical", 1);
		Wait(1);
		float first = player.transform.position.z;
		Wait(2);
		float before = player.transform.position.z;
		Wait(1);
		// About 3 units in the first second, then 3.9 to 4 units in the fourth: speed climbs from
		// near the minimum toward a cap of about 4 per second.
		Assert.InRange(first, 2.5f, 3.5f);
		Assert.InRange(player.transform.position.z - before, 3.9f, 4f);
	}

	[Theory, InlineData(false), InlineData(true)]
	public void SwimmingBackwardsMovesOnlyWhenAllowed(bool allowed)
	{
		Build(-10);
		swim.swim.canSwimBackwards = allowed;
		Host.Frame();
		player.SendMessage("OnTriggerStay", Water("WaterTrigger"));
		Host.SetAxis("Vertical", -1);
		Wait(1);
		// Backwards input moves the swimmer more than half a unit back only when canSwimBackwards
		// is set.
		Assert.Equal(allowed, player.transform.position.z < -0.5f);
	}

	// Status and info windows
	[Fact]
	public void StatusAndInfoWindowsShowTheFlagsCountTimesAndJumpsUntilF6()
	{
		Build();
		player.AddComponent<FPCStatusGUIJS>();
		var info = player.AddComponent<FPCInfoGUIJS>();
		Wait(1);
		// Except leaves the expected labels that were not drawn, so an empty result means every
		// one was drawn; "ground" is the collider name given in Build.
		Assert.Empty(new[] { "FPC Pro Status", "Is Stop", "Is Grounded", "ground", "FPC Pro Info" }.Except(Host.drawnLabels));
		Assert.InRange(info.GetTimeGrounded(), 0.95f, 1.05f);
		Tap("Jump");
		Wait(0.2f);
		Assert.Empty(new[] { "Is Jumping", "Is In Air", "Nothing" }.Except(Host.drawnLabels));
		Wait(1);
		// A single jump is counted once, with its airtime between 0.3 and 0.9 seconds.
		Assert.Equal(1, info.GetJumpingCount());
		Assert.InRange(info.GetTimeInAir(), 0.3f, 0.9f);
		TapKey(KeyCode.F6);
		Assert.Empty(Host.drawnLabels);
	}

	// Bars and overlays
	[Fact]
	public void VariableBarSizesToItsValueAndFadesWithItsBackingBar()
	{
		var hud = Obj("HealthBar");
		var back = Add<GUITexture>("Back", hud);
		var tex = Add<GUITexture>("Bar", hud);
		tex.pixelInset = new Rect(10, 10, 200, 20);
		var bar = tex.gameObject.AddComponent<FPCVariableBarJS>();
		Host.Frame();
		bar.Inicialize(100);
		bar.SetCurrentValue(25);
		// Value 25 of a maximum of 100 scales the 200-pixel width to 50, keeping x, y and height.
		Assert.Equal(new Rect(10, 10, 50, 20), tex.pixelInset);
		bar.StartCoroutine(bar.StartFadeOut(5, 0));
		Wait(2);
		// The fade reaches the backing texture as well as the bar itself.
		Assert.Equal((0f, 0f), (tex.color.a, back.color.a));
		bar.StartFadeIn(5);
		Wait(2);
		Assert.Equal((0.5f, 0.5f), (tex.color.a, back.color.a));
	}

	[Fact]
	public void DamageOverlayCoversTheScreenShowsThenFadesAway()
	{
		var overlay = Add<GUITexture>("Damage");
		overlay.gameObject.AddComponent<FPCDamageEffectJS>();
		Host.Frame();
		Assert.False(overlay.enabled);
		// On start the overlay stays hidden but is sized to the whole screen.
		Assert.Equal((Screen.width, Screen.height), ((int)overlay.pixelInset.width, (int)overlay.pixelInset.height));
		overlay.SendMessage("ShowGUIDamage");
		Assert.True(overlay.enabled);
		Wait(1);
		// One second after showing, the overlay has faded to an alpha of 0.2 to 0.3, and about a
		// second later it is disabled.
		Assert.InRange(overlay.color.a, 0.2f, 0.3f);
		Wait(1.2f);
		Assert.False(overlay.enabled);
	}

	[Theory, InlineData(typeof(FPCKeyboardGUI), typeof(GUITexture)), InlineData(typeof(FPCKeyboarduGUI), typeof(Image))]
	public void F5TogglesTheKeyboardHelp(Type script, Type graphic)
	{
		var help = Obj("keyboard");
		var shown = (Behaviour)help.AddComponent(graphic);
		shown.enabled = false;
		help.AddComponent(script);
		Host.Frame();
		TapKey(KeyCode.F5);
		Assert.True(shown.enabled);
		TapKey(KeyCode.F5);
		Assert.False(shown.enabled);
	}

	// Refraction
	[Theory, InlineData(false), InlineData(true)]
	public void RefractionGrabsTheViewFlipsItWhenAskedAndBindsIt(bool flip)
	{
		// A 64 by 32 screen gives a grab texture whose size the test can check.
		Screen.SetResolution(64, 32, false);
		Build();
		swim.SwimEffectType = EffectType.Pro_Indie;
		var errors = new StringWriter();
		var stderr = Console.Error;
		// Errors are captured across the frames and restored before any assertion, so a failing
		// assertion still reports normally.
		Console.SetError(errors);
		Host.Frame();
		var grab = cam.GetComponent<FPCBumpDistortPreCull>();
		grab.flipVert = flip;
		Host.Frame();
		var first = grab.renderers[0].sharedMaterial.GetTexture("_GrabTexture");
		Host.Frame();
		Console.SetError(stderr);
		Assert.Equal("", errors.ToString());
		var tex = grab.renderers[0].sharedMaterial.GetTexture("_GrabTexture");
		Assert.Same(lens, grab.renderers[0]);
		Assert.Same(tex, underwater.sharedMaterial.GetTexture("_GrabTexture"));
		Assert.Equal((64, 32), (tex.width, tex.height));
		// With flip on, the first frame leaves no texture and a new one is bound later; with flip
		// off, the same texture is bound on both frames.
		Assert.Equal(flip, !ReferenceEquals(first, tex));
		Assert.Equal(flip, first == null);
		Assert.Equal(cam.transform.position, GameObject.Find("RefractCamera").transform.position);
	}

	// Terrain texture
	[Fact]
	public void TerrainDetectorGivesTheMixAndMainTextureAtAPosition()
	{
		var terrain = Add<Terrain>("Terrain");
		terrain.transform.position = new Vector3(100, 0, 200);
		// A 4 by 4 alphamap with three layers over a 40 by 40 terrain: every cell is pure layer 0
		// except cell [1, 2], which holds the mix.
		terrain.terrainData = new TerrainData { size = new Vector3(40, 10, 40) };
		var map = new float[4, 4, 3];
		for (int z = 0; z < 4; z++)
			for (int x = 0; x < 4; x++) map[z, x, 0] = 1;
		map[1, 2, 0] = 0.2f;
		map[1, 2, 1] = 0.3f;
		map[1, 2, 2] = 0.5f;
		terrain.terrainData.SetAlphamaps(0, 0, map);
		Terrain.activeTerrain = terrain;
		// Local offset (25, 15) is 0.625 and 0.375 of the size, which the test expects to land on
		// cell [1, 2], where layer 2 at 0.5 is the largest weight.
		var spot = new Vector3(125, 7, 215);
		Assert.Equal(new[] { 0.2f, 0.3f, 0.5f }, FPCTerrainTextureDetector.GetTextureMix(spot));
		Assert.Equal(2, FPCTerrainTextureDetector.GetMainTexture(spot));
		// The terrain's far corner and a point outside it both report layer 0.
		Assert.Equal(0, FPCTerrainTextureDetector.GetMainTexture(new Vector3(140, 0, 240)));
		Assert.Equal(0, FPCTerrainTextureDetector.GetMainTexture(new Vector3(90, 0, 190)));
	}

	// Gamepad cursor
	struct POINT { public int x, y; }
	/// <summary>
	/// Reads the operating system cursor, so the test sees where MouseControl really put it; POINT
	/// matches the two-int Win32 layout.
	/// </summary>
	[DllImport("user32.dll")] static extern int GetCursorPos(out POINT point);

	[Theory, InlineData(5, true), InlineData(6, true), InlineData(0, false)]
	public void GamepadMovesTheCursorOnlyInStates5And6(int state, bool moves)
	{
		// Starting at (7, 7) makes an unmoved cursor easy to spot.
		MouseControl.SetCursorPos(7, 7);
		MouseControl.gameState = state;
		Host.SetMousePosition(new Vector3(100, 200, 0));
		Add<MouseControl>();
		Host.SetAxis("Cursor X", 1);
		Host.SetAxis("Cursor Y", -1);
		Wait(0.5f);
		GetCursorPos(out POINT p);
		if (moves)
		{
			// From mouse (100, 200), half a second of full axis input moves the cursor about 150
			// pixels on each axis, to near (250, 50).
			Assert.InRange(p.x, 249, 250);
			Assert.InRange(p.y, 49, 50);
		}
		else Assert.Equal((7, 7), (p.x, p.y));
	}

	// Screenshot
	[Fact]
	public void ScreenshotIsWrittenAtTheScale()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		Add<Screenshot>().TakeScreenshot(Path.Combine(dir, "shot"), 2);
		byte[] png = File.ReadAllBytes(Path.Combine(dir, "shot.png"));
		Directory.Delete(dir, true);
		// In a PNG the IHDR chunk follows the 8-byte signature and an 8-byte chunk header, so
		// width and height are big-endian ints at bytes 16 and 20.
		Assert.Equal((Screen.width * 2, Screen.height * 2), (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))));
	}

	// Caught object
	public class Holder : MonoBehaviour
	{
		/// <summary>
		/// Put on the root object named Player, it counts each DropCachedObject message it
		/// receives.
		/// </summary>
		public int drops;
		void DropCachedObject() => drops++;
	}

	[Fact]
	public void CaughtObjectAsksItsRootToDropItOnlyOnce()
	{
		var holder = Add<Holder>("Player");
		var caught = Add<FPCCatchedCollisionJS>("caught", Obj("hand", holder.gameObject));
		Host.Frame();
		var hit = new Collision { collider = Add<BoxCollider>("wall") };
		caught.SendMessage("OnCollisionEnter", hit);
		caught.SendMessage("OnCollisionEnter", hit);
		// Two collisions with the same wall must yield one drop request.
		Assert.Equal(1, holder.drops);
	}
}
