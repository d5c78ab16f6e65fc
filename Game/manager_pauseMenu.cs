/*
 * Drives the pause menu. Awake loads each slider from PlayerPrefs. Each settings handler copies
 * its slider into manager_save, stores the value in PlayerPrefs and applies it where the engine
 * has a matching setting. Update shows item panels according to manager_save. Resume returns to
 * play, and Menu loads the MainMenu scene after starting the fades.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class manager_pauseMenu : MonoBehaviour
{
	public Slider resolutionSlider;

	public Slider fullscreenSlider;

	public Slider vsyncSlider;

	public Slider languageSlider;

	public Slider layoutSlider;

	public Slider shadowsSlider;

	public Slider invertSlider;

	public Slider sensitivitySlider;

	public Slider volumeSlider;

	public GameObject glasses;

	public GameObject powerUp1;

	public GameObject powerUp2;

	public GameObject enhancements;

	public GameObject fade;

	public GameObject manager_soundAmbience;

	public virtual void Awake()
	{
		// Keys that were never saved read as 0, and each slider then clamps that value to its own
		// range.
		resolutionSlider.value = PlayerPrefs.GetInt("resolution");
		fullscreenSlider.value = PlayerPrefs.GetInt("fullscreen");
		vsyncSlider.value = PlayerPrefs.GetInt("vsync");
		languageSlider.value = PlayerPrefs.GetInt("language");
		layoutSlider.value = PlayerPrefs.GetInt("layout");
		shadowsSlider.value = PlayerPrefs.GetInt("shadows");
		invertSlider.value = PlayerPrefs.GetInt("invert");
		volumeSlider.value = PlayerPrefs.GetFloat("volume");
		sensitivitySlider.value = PlayerPrefs.GetFloat("sensitivity");
	}

	public virtual void Update()
	{
		// The power-up and enhancement panels show only once glasses are owned, even if their own
		// flag is already set.
		if (manager_save.gotGlasses == 1)
		{
			glasses.SetActive(true);
		}
		else
		{
			glasses.SetActive(false);
		}
		if (manager_save.gotPowerUp1 == 1 && manager_save.gotGlasses == 1)
		{
			powerUp1.SetActive(true);
		}
		else
		{
			powerUp1.SetActive(false);
		}
		if (manager_save.gotPowerUp2 == 1 && manager_save.gotGlasses == 1)
		{
			powerUp2.SetActive(true);
		}
		else
		{
			powerUp2.SetActive(false);
		}
		if (manager_save.energyRecoveryBonus > 0f && manager_save.gotGlasses == 1)
		{
			enhancements.SetActive(true);
		}
		else
		{
			enhancements.SetActive(false);
		}
	}

	public virtual void Resume()
	{
		// manager_state applies this on its next Update, where state 0 restores control and hides
		// the menu.
		manager_state.gameState = 0;
	}

	public virtual void Menu()
	{
		StartCoroutine(MainMenu());
	}

	public virtual IEnumerator MainMenu()
	{
		// Both fades start before the two-second wait, which gives them time to run before the
		// scene is replaced.
		fade.GetComponent<fade>().FadeIn();
		manager_soundAmbience.GetComponent<manager_soundAmbience>().FadeIn();
		yield return new WaitForSeconds(2f);
		SceneManager.LoadScene("MainMenu");
	}

	public virtual void Quit()
	{
		Application.Quit();
	}

	public virtual void Resolution()
	{
		// Only a changed index is saved and applied, so repeated slider events with the same value
		// do not call SetResolution again.
		if (manager_save.resolution != resolutionSlider.value)
		{
			manager_save.resolution = (int)resolutionSlider.value;
			PlayerPrefs.SetInt("resolution", (int)resolutionSlider.value);
			ApplyResolution();
		}
	}

	public virtual void ApplyResolution()
	{
		// The slider value indexes Screen.resolutions, so its range must stay within that array;
		// manager_save caps the stored index at load.
		Resolution[] resolutions = Screen.resolutions;
		if (manager_save.fullscreen == 1)
		{
			Screen.SetResolution(resolutions[(int)resolutionSlider.value].width, resolutions[(int)resolutionSlider.value].height, true);
		}
		else
		{
			Screen.SetResolution(resolutions[(int)resolutionSlider.value].width, resolutions[(int)resolutionSlider.value].height, false);
		}
	}

	public virtual void Fullscreen()
	{
		// A value of 1 selects exclusive full screen, and any other value selects windowed mode.
		manager_save.fullscreen = (int)fullscreenSlider.value;
		PlayerPrefs.SetInt("fullscreen", (int)fullscreenSlider.value);
		if (manager_save.fullscreen == 1)
		{
			Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
		}
		else
		{
			Screen.fullScreenMode = FullScreenMode.Windowed;
		}
	}

	public virtual void VSync()
	{
		manager_save.vsync = (int)vsyncSlider.value;
		PlayerPrefs.SetInt("vsync", (int)vsyncSlider.value);
		// Any value other than 1 turns vertical sync off.
		if (vsyncSlider.value == 1f)
		{
			QualitySettings.vSyncCount = 1;
		}
		else
		{
			QualitySettings.vSyncCount = 0;
		}
	}

	public virtual void Language()
	{
		// Language, layout, invert and sensitivity are only stored here. MouseLook reads invert
		// and sensitivity from manager_save.
		manager_save.language = (int)languageSlider.value;
		PlayerPrefs.SetInt("language", (int)languageSlider.value);
	}

	public virtual void Layout()
	{
		manager_save.layout = (int)layoutSlider.value;
		PlayerPrefs.SetInt("layout", (int)layoutSlider.value);
	}

	public virtual void Shadows()
	{
		manager_save.shadows = (int)shadowsSlider.value;
		PlayerPrefs.SetInt("shadows", (int)shadowsSlider.value);
		if (shadowsSlider.value == 1f)
		{
			QualitySettings.shadows = ShadowQuality.All;
		}
		else
		{
			QualitySettings.shadows = ShadowQuality.Disable;
		}
	}

	public virtual void Invert()
	{
		manager_save.invert = (int)invertSlider.value;
		PlayerPrefs.SetInt("invert", (int)invertSlider.value);
	}

	public virtual void Sensitivity()
	{
		manager_save.sensitivity = sensitivitySlider.value;
		PlayerPrefs.SetFloat("sensitivity", sensitivitySlider.value);
	}

	public virtual void Volume()
	{
		manager_save.volume = volumeSlider.value;
		PlayerPrefs.SetFloat("volume", volumeSlider.value);
		// AudioListener.volume scales all game audio at once, on a 0 to 1 scale.
		AudioListener.volume = volumeSlider.value;
	}

	public virtual void Main()
	{
	}
}
