/*
 * Runs the game's central state machine in the static gameState, which is copied to
 * MouseControl.gameState each frame. Update first turns Cancel, Glasses, Journal and Back input
 * into state changes. It then applies the current state: player control and mouse look, cursor
 * lock, active cameras and menus, and which carried collectible models are shown. Because this
 * runs every frame, these settings override other changes while a state lasts. Start resets the
 * state, the collectible flags and energy.level.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

[Serializable]
public class manager_state : MonoBehaviour
{
	// Game State
	[NonSerialized]
	public static int gameState;

	// Language
	[NonSerialized]
	public static int language;

	// Menu
	public GameObject gameMenu;

	public GameObject firstSelection;

	// Journal
	public GameObject ui_journal;

	public GameObject ui_panelGlasses;

	public GameObject ui_glasses;

	public GameObject ui_collected_journal;

	public GameObject ui_collected_glasses;

	// Collectibles
	public GameObject moonStone;

	public GameObject gardenSphere;

	public GameObject artifact;

	public GameObject gearArtifact;

	public GameObject mistCrystal;

	[NonSerialized]
	public static int gotMoonStone;

	[NonSerialized]
	public static int gotArtifact;

	[NonSerialized]
	public static int gotGearArtifact;

	[NonSerialized]
	public static int gotMistCrystal;

	// Controller
	public GameObject controller;

	// Camera
	public GameObject mainCamera;

	public GameObject telescopeCamera;

	// Fade
	public GameObject fade;

	public GameObject fadeGlasses;

	// Sound
	public GameObject soundManager;

	public virtual void Start()
	{
		gameState = 0;
		gotMoonStone = 0;
		gotArtifact = 0;
		gotGearArtifact = 0;
		gotMistCrystal = 0;
		energy.level = 1f;
	}

	public virtual void Update()
	{
		// Check Input
		MouseControl.gameState = gameState;
		if (Input.GetButtonDown("Cancel"))
		{
			// Cancel opens state 7 only from states 0 or 2, and pressing it again in state 7
			// returns to 0. Clearing the selection lets state 7 select firstSelection again.
			if (gameState == 0 || gameState == 2)
			{
				gameState = 7;
				EventSystem.current.SetSelectedGameObject(null);
			}
			else if (gameState == 7)
			{
				EventSystem.current.SetSelectedGameObject(null);
				gameState = 0;
			}
		}
		// The toggle works only with glasses owned and only from states 0 and 2. Both directions
		// call FadeOut on fadeGlasses.
		if (Input.GetButtonDown("Glasses") && manager_save.gotGlasses == 1)
		{
			if (gameState == 0)
			{
				gameState = 2;
				fadeGlasses.GetComponent<fadeGlasses>().FadeOut();
				soundManager.GetComponent<manager_sound2D>().GlassesOn();
			}
			else if (gameState == 2)
			{
				gameState = 0;
				fadeGlasses.GetComponent<fadeGlasses>().FadeOut();
				soundManager.GetComponent<manager_sound2D>().GlassesOff();
			}
		}
		// The journal opens only while the journal is owned and the compass is not.
		if (manager_save.gotJournal == 1 && manager_save.gotCompass == 0 && Input.GetButtonDown("Journal"))
		{
			if (gameState == 0 || gameState == 2)
			{
				gameState = 4;
				soundManager.GetComponent<manager_sound2D>().Journal();
			}
			else if (gameState == 4)
			{
				gameState = 0;
			}
		}
		// Back or the right mouse button leaves state 9; state 7 handles the same input further
		// down.
		if (Input.GetButtonDown("Back") || Input.GetMouseButtonDown(1))
		{
			if (gameState == 9)
			{
				gameState = 0;
			}
		}
		// Enable/Disable Camera
		if (gameState == 0)
		{
			// Camera
			telescopeCamera.SetActive(false);
			// State 0 reactivates the player and the main camera, undoing states 5, 6 and 9, which
			// deactivate them.
			controller.SetActive(true);
			mainCamera.SetActive(true);
			// Character Motor
			if (gotArtifact == 1 && manager_save.gotPowerUp1 == 0)
			{
				// In state 0, carrying the artifact or the gear artifact leaves the player unable
				// to move; otherwise movement is enabled.
				controller.GetComponent<FPCCharacterMotorJS>().canControl = false;
			}
			else if (gotArtifact == 1 && manager_save.gotPowerUp1 == 1 && gameState != 2)
			{
				controller.GetComponent<FPCCharacterMotorJS>().canControl = false;
			}
			else if (gotGearArtifact == 1 && gameState != 2)
			{
				controller.GetComponent<FPCCharacterMotorJS>().canControl = false;
			}
			else
			{
				controller.GetComponent<FPCCharacterMotorJS>().canControl = true;
			}
			controller.GetComponent<MouseLook>().enabled = true;
			mainCamera.GetComponent<MouseLook>().enabled = true;
			// Cursor
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
			// UI
			gameMenu.SetActive(false);
			ui_panelGlasses.SetActive(false);
			ui_collected_journal.SetActive(false);
			ui_collected_glasses.SetActive(false);
			if (gotMoonStone == 0)
			{
				// Each carried model follows its got flag, and values other than 0 and 1 leave it
				// as it was.
				moonStone.SetActive(false);
			}
			if (gotMoonStone == 1)
			{
				moonStone.SetActive(true);
			}
			if (manager_save.gardenSphereLocation == 0)
			{
				// The garden sphere shows only while its saved location is 0, which manager_save's
				// Start replaces with 1 on load.
				gardenSphere.SetActive(true);
			}
			else
			{
				gardenSphere.SetActive(false);
			}
			if (gotArtifact == 0)
			{
				artifact.SetActive(false);
			}
			if (gotArtifact == 1)
			{
				artifact.SetActive(true);
			}
			if (gotGearArtifact == 0)
			{
				gearArtifact.SetActive(false);
			}
			if (gotGearArtifact == 1)
			{
				gearArtifact.SetActive(true);
			}
			if (gotMistCrystal == 0)
			{
				mistCrystal.SetActive(false);
			}
			if (gotMistCrystal == 1)
			{
				mistCrystal.SetActive(true);
			}
			if (manager_save.gotGlasses == 1)
			{
				ui_glasses.SetActive(true);
			}
			else
			{
				ui_glasses.SetActive(false);
			}
		}
		if (gameState == 1)
		{
			// Cursor
			Cursor.lockState = CursorLockMode.Locked;
			// State 1 hides menus and glasses UI but leaves the moon stone, player control and
			// cameras as they were.
			Cursor.visible = false;
			// UI
			gameMenu.SetActive(false);
			ui_panelGlasses.SetActive(false);
			ui_glasses.SetActive(false);
			if (gotArtifact == 0)
			{
				artifact.SetActive(false);
			}
			if (gotArtifact == 1)
			{
				artifact.SetActive(true);
			}
			if (gotGearArtifact == 0)
			{
				gearArtifact.SetActive(false);
			}
			if (gotGearArtifact == 1)
			{
				gearArtifact.SetActive(true);
			}
			if (gotMistCrystal == 0)
			{
				mistCrystal.SetActive(false);
			}
			if (gotMistCrystal == 1)
			{
				mistCrystal.SetActive(true);
			}
		}
		if (gameState == 2)
		{
			// Cursor
			Cursor.lockState = CursorLockMode.Locked;
			// Unlike state 0, only the artifact without power-up 1 blocks movement here. The
			// glasses panel shows only while glasses are not owned.
			Cursor.visible = false;
			// Character Motor
			if (gotArtifact == 1 && manager_save.gotPowerUp1 == 0)
			{
				controller.GetComponent<FPCCharacterMotorJS>().canControl = false;
			}
			else
			{
				controller.GetComponent<FPCCharacterMotorJS>().canControl = true;
			}
			controller.GetComponent<MouseLook>().enabled = true;
			mainCamera.GetComponent<MouseLook>().enabled = true;
			// UI
			if (manager_save.gotGlasses == 0)
			{
				ui_panelGlasses.SetActive(true);
			}
			else
			{
				ui_panelGlasses.SetActive(false);
			}
			if (gotArtifact == 0)
			{
				artifact.SetActive(false);
			}
			if (gotArtifact == 1)
			{
				artifact.SetActive(true);
			}
			if (gotGearArtifact == 0)
			{
				gearArtifact.SetActive(false);
			}
			if (gotGearArtifact == 1)
			{
				gearArtifact.SetActive(true);
			}
			if (gotMistCrystal == 0)
			{
				mistCrystal.SetActive(false);
			}
			if (gotMistCrystal == 1)
			{
				mistCrystal.SetActive(true);
			}
		}
		if (gameState == 3)
		{
			// UI
			ui_glasses.SetActive(false);
			// Cursor
			Cursor.lockState = CursorLockMode.Locked;
			// State 3 stops movement and mouse look and hides every collectible model.
			Cursor.visible = false;
			// Character Motor
			controller.GetComponent<FPCCharacterMotorJS>().canControl = false;
			controller.GetComponent<MouseLook>().enabled = false;
			mainCamera.GetComponent<MouseLook>().enabled = false;
			// Collectibles
			moonStone.SetActive(false);
			gardenSphere.SetActive(false);
			artifact.SetActive(false);
			gearArtifact.SetActive(false);
			mistCrystal.SetActive(false);
		}
		if (gameState == 4)
		{
			// UI
			ui_glasses.SetActive(false);
			// Cursor
			Cursor.lockState = CursorLockMode.Locked;
			// The journal state hides all collectibles and blocks movement only while an artifact
			// or gear artifact is carried; mouse look keeps its last setting.
			Cursor.visible = false;
			// Character Motor
			if (gotArtifact == 1 || gotGearArtifact == 1)
			{
				controller.GetComponent<FPCCharacterMotorJS>().canControl = false;
			}
			else
			{
				controller.GetComponent<FPCCharacterMotorJS>().canControl = true;
			}
			// Collectibles
			moonStone.SetActive(false);
			gardenSphere.SetActive(false);
			artifact.SetActive(false);
			gearArtifact.SetActive(false);
			mistCrystal.SetActive(false);
		}
		if (gameState == 5)
		{
			// UI
			ui_glasses.SetActive(false);
			// Cursor
			Cursor.lockState = CursorLockMode.None;
			// States 5 and 6 unlock the cursor and deactivate the player; state 5 keeps the cursor
			// hidden and state 6 shows it.
			Cursor.visible = false;
			// Camera
			controller.SetActive(false);
			// Collectibles
			moonStone.SetActive(false);
			gardenSphere.SetActive(false);
			artifact.SetActive(false);
			gearArtifact.SetActive(false);
			mistCrystal.SetActive(false);
		}
		if (gameState == 6)
		{
			// UI
			ui_glasses.SetActive(false);
			// Cursor
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			// Camera
			controller.SetActive(false);
			// Collectibles
			moonStone.SetActive(false);
			gardenSphere.SetActive(false);
			artifact.SetActive(false);
			gearArtifact.SetActive(false);
			mistCrystal.SetActive(false);
		}
		if (gameState == 7)
		{
			// UI
			ui_glasses.SetActive(false);
			// Cursor
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
			// The menu opens with mouse look disabled, so moving the mouse does not turn the
			// camera behind it.
			gameMenu.SetActive(true);
			// Character Motor
			controller.GetComponent<FPCCharacterMotorJS>().canControl = false;
			controller.GetComponent<MouseLook>().enabled = false;
			mainCamera.GetComponent<MouseLook>().enabled = false;
			// Collectibles
			moonStone.SetActive(false);
			gardenSphere.SetActive(false);
			artifact.SetActive(false);
			gearArtifact.SetActive(false);
			mistCrystal.SetActive(false);
			// When nothing is selected, including right after Cancel cleared the selection,
			// firstSelection gives keyboard or gamepad navigation a starting point.
			if (EventSystem.current.currentSelectedGameObject == null)
			{
				EventSystem.current.SetSelectedGameObject(firstSelection);
			}
			// Back or the right mouse button also closes the menu; the new state is applied on the
			// next frame.
			if (Input.GetButtonDown("Back") || Input.GetMouseButtonDown(1))
			{
				gameState = 0;
			}
		}
		if (gameState == 8)
		{
			// UI
			ui_glasses.SetActive(false);
			// Cursor
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
			// Character Motor
			controller.GetComponent<FPCCharacterMotorJS>().canControl = false;
			// State 8 blocks movement but keeps mouse look enabled.
			controller.GetComponent<MouseLook>().enabled = true;
			mainCamera.GetComponent<MouseLook>().enabled = true;
			// Collectibles
			moonStone.SetActive(false);
			gardenSphere.SetActive(false);
			artifact.SetActive(false);
			gearArtifact.SetActive(false);
			mistCrystal.SetActive(false);
		}
		if (gameState == 9)
		{
			// UI
			ui_glasses.SetActive(false);
			// Cursor
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
			// Camera
			controller.SetActive(false);
			// The player and main camera are deactivated and telescopeCamera takes over until Back
			// returns to state 0.
			mainCamera.SetActive(false);
			telescopeCamera.SetActive(true);
			// Collectibles
			moonStone.SetActive(false);
			gardenSphere.SetActive(false);
			artifact.SetActive(false);
			gearArtifact.SetActive(false);
			mistCrystal.SetActive(false);
		}
	}

	public virtual void Main()
	{
	}
}
