/*
 * Keeps settings and puzzle progress in static fields that other scripts read and write. Start
 * loads all of them from PlayerPrefs, first wiping every saved key when reset is ticked. It then
 * applies the saved shadow and vsync choices and supplies defaults for puzzle values that read as
 * 0 when never saved. Update puts the screen back to the saved resolution index whenever the
 * current width differs.
 */
using System;
using UnityEngine;

[Serializable]
public class manager_save : MonoBehaviour
{
	/// <summary>
	/// When ticked in the Inspector, Start deletes every PlayerPrefs key before loading, so every
	/// value falls back to its default.
	/// </summary>
	public bool reset;

	[NonSerialized]
	public static int checkpoint;

	[NonSerialized]
	public static int lastLevel;

	[NonSerialized]
	public static int resolution;

	[NonSerialized]
	public static int fullscreen;

	[NonSerialized]
	public static int vsync;

	[NonSerialized]
	public static int language;

	[NonSerialized]
	public static int layout;

	[NonSerialized]
	public static int shadows;

	[NonSerialized]
	public static int invert;

	[NonSerialized]
	public static float sensitivity;

	[NonSerialized]
	public static float volume;

	[NonSerialized]
	public static int gotJournal;

	[NonSerialized]
	public static int telescopePosition;

	[NonSerialized]
	public static int moonGateOpen;

	[NonSerialized]
	public static int gotCompass;

	[NonSerialized]
	public static int gardenGateOpen;

	[NonSerialized]
	public static int glassesGateOpen;

	[NonSerialized]
	public static int gardenSphereLocation;

	[NonSerialized]
	public static int gardenSundialComplete;

	[NonSerialized]
	public static int gotGlasses;

	[NonSerialized]
	public static int windmillWeight;

	[NonSerialized]
	public static int gotPowerUp1;

	[NonSerialized]
	public static int artifact1Location;

	[NonSerialized]
	public static int artifact2Location;

	[NonSerialized]
	public static int artifact3Location;

	[NonSerialized]
	public static int artifact4Location;

	[NonSerialized]
	public static int openTempleEntranceOpen;

	[NonSerialized]
	public static int windmillFire;

	[NonSerialized]
	public static int gotPowerUp2;

	[NonSerialized]
	public static int crystalPosition;

	[NonSerialized]
	public static int gearBlockPosition;

	[NonSerialized]
	public static int gearGateOpen;

	[NonSerialized]
	public static int gearForestSecret;

	[NonSerialized]
	public static int gearForestGateOpen;

	[NonSerialized]
	public static int mistGardenGateOpen;

	[NonSerialized]
	public static int world2MazeGateOpen;

	[NonSerialized]
	public static float energyRecoveryBonus;

	// Energy
	[NonSerialized]
	public static float energyRecovery = 0.5f;

	public virtual void Start()
	{
		if (reset)
		{
			PlayerPrefs.DeleteAll();
		}
		Resolution[] resolutions = Screen.resolutions;
		// Caps the saved index at the last entry of Screen.resolutions so Update can index the
		// array; e.g. a saved 12 with 8 resolutions becomes 7.
		resolution = Mathf.Min(PlayerPrefs.GetInt("resolution"), resolutions.Length - 1);
		fullscreen = PlayerPrefs.GetInt("fullscreen");
		vsync = PlayerPrefs.GetInt("vsync");
		language = PlayerPrefs.GetInt("language");
		layout = PlayerPrefs.GetInt("layout");
		shadows = PlayerPrefs.GetInt("shadows");
		invert = PlayerPrefs.GetInt("invert");
		sensitivity = PlayerPrefs.GetFloat("sensitivity");
		volume = PlayerPrefs.GetFloat("volume");
		// Applies the saved volume to all game audio through the listener.
		AudioListener.volume = volume;
		checkpoint = PlayerPrefs.GetInt("checkpoint");
		lastLevel = PlayerPrefs.GetInt("lastLevel");
		gotJournal = PlayerPrefs.GetInt("gotJournal");
		telescopePosition = PlayerPrefs.GetInt("telescopePosition");
		moonGateOpen = PlayerPrefs.GetInt("moonGateOpen");
		gotCompass = PlayerPrefs.GetInt("gotCompass");
		gardenGateOpen = PlayerPrefs.GetInt("gardenGateOpen");
		gardenSphereLocation = PlayerPrefs.GetInt("gardenSphereLocation");
		gardenSundialComplete = PlayerPrefs.GetInt("gardenSundialComplete");
		gotGlasses = PlayerPrefs.GetInt("gotGlasses");
		windmillWeight = PlayerPrefs.GetInt("windmillWeight");
		gotPowerUp1 = PlayerPrefs.GetInt("gotPowerUp1");
		artifact1Location = PlayerPrefs.GetInt("artifact1Location");
		artifact2Location = PlayerPrefs.GetInt("artifact2Location");
		artifact3Location = PlayerPrefs.GetInt("artifact3Location");
		artifact4Location = PlayerPrefs.GetInt("artifact4Location");
		openTempleEntranceOpen = PlayerPrefs.GetInt("openTempleEntranceOpen");
		windmillFire = PlayerPrefs.GetInt("windmillFire");
		gotPowerUp2 = PlayerPrefs.GetInt("gotPowerUp2");
		crystalPosition = PlayerPrefs.GetInt("crystalPosition");
		gearBlockPosition = PlayerPrefs.GetInt("gearBlockPosition");
		gearGateOpen = PlayerPrefs.GetInt("gearGateOpen");
		gearForestSecret = PlayerPrefs.GetInt("gearForestSecret");
		gearForestGateOpen = PlayerPrefs.GetInt("gearForestGateOpen");
		mistGardenGateOpen = PlayerPrefs.GetInt("mistGardenGateOpen");
		world2MazeGateOpen = PlayerPrefs.GetInt("world2MazeGateOpen");
		energyRecoveryBonus = PlayerPrefs.GetFloat("energyRecoveryBonus");
		// A saved 0 turns shadows and vsync off, and any other value turns them on.
		if (shadows == 0)
		{
			QualitySettings.shadows = ShadowQuality.Disable;
		}
		else
		{
			QualitySettings.shadows = ShadowQuality.All;
		}
		if (vsync == 0)
		{
			QualitySettings.vSyncCount = 0;
		}
		else
		{
			QualitySettings.vSyncCount = 1;
		}
		// An unsaved telescope position defaults to 10 and is written back, so later loads read
		// 10.
		if (telescopePosition == 0)
		{
			PlayerPrefs.SetInt("telescopePosition", 10);
			telescopePosition = 10;
		}
		// This writes 1 to the stored key only; the static gearBlockPosition keeps the value
		// loaded above until the next Start.
		if (PlayerPrefs.GetInt("gearBlockPosition") == 0)
		{
			PlayerPrefs.SetInt("gearBlockPosition", 1);
		}
		// This defaults to 1 for the session without saving it. manager_state shows the garden
		// sphere only while this value is 0.
		if (gardenSphereLocation == 0)
		{
			gardenSphereLocation = 1;
		}
	}

	public virtual void Update()
	{
		Resolution[] resolutions = Screen.resolutions;
		// This runs every frame and compares widths only, so an entry with the same width but a
		// different height triggers no change.
		if (Screen.currentResolution.width != resolutions[resolution].width)
		{
			if (fullscreen == 1)
			{
				Screen.SetResolution(resolutions[resolution].width, resolutions[resolution].height, true);
			}
			else
			{
				Screen.SetResolution(resolutions[resolution].width, resolutions[resolution].height, false);
			}
		}
	}

	public virtual void Main()
	{
	}
}
