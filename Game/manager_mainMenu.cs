/*
 * Runs the main menu scene. It fades a logo in after a delay, then shows the menu with either
 * Continue or New Game selected, depending on the saved checkpoint value. Continue fades out and
 * loads a scene chosen from the saved respawn value. New Game steps through journal pages 1 to 4
 * and then a controls screen. Update reads the Interact and Back buttons and starts one page
 * coroutine at a time, coordinated through newGame_journalPage and isWaiting. Leaving the controls
 * screen resets the saved progress keys and loads World1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class manager_mainMenu : MonoBehaviour
{
	public Image logo;

	public GameObject menu;

	public GameObject continueButton;

	public GameObject newGameButton;

	public bool showLogo;

	public GameObject journal;

	public GameObject[] journalPage;

	public GameObject controls;

	/// <summary>
	/// 0 means no journal is open, 1 to 4 is the journal page shown, 5 is the controls screen and 6
	/// means the controls have been left; Update only reacts to input for values 1 to 5.
	/// </summary>
	public int newGame_journalPage;

	/// <summary>
	/// Update sets this before it starts a page coroutine, and the coroutine clears it when its
	/// transition ends, so each button press runs exactly one transition.
	/// </summary>
	public bool isWaiting;

	public GameObject fade;

	public GameObject soundManager;

	public GameObject soundManager_ambience;

	public GameObject[] map;

	public virtual void Start()
	{
		Color color = logo.color;
		color.a = 0f;
		logo.color = color;
		menu.SetActive(false);
		journal.SetActive(false);
		controls.SetActive(false);
		map[0].SetActive(false);
		map[1].SetActive(false);
		// The saved language value is used directly as an index into map, so it must be 0 or 1 for
		// the two entries hidden above; both are hidden first so only the chosen map stays
		// visible.
		map[PlayerPrefs.GetInt("language")].SetActive(true);
		StartCoroutine(StartMenu());
	}

	public virtual void Update()
	{
		if (showLogo)
		{
			// The logo fades in at 0.5 alpha per second, so going from 0 to 1 takes about two
			// seconds; the fade stops once alpha reaches 1 or more.
			if (!(logo.color.a >= 1))
			{
				float alpha = logo.color.a + 0.5f * Time.deltaTime;
				Color color = logo.color;
				color.a = alpha;
				logo.color = color;
			}
		}
		else
		{
			if (!(logo.color.a <= 0))
			{
				// The logo fades out at 2 alpha per second, so a fully shown logo disappears in
				// about half a second.
				float alpha = logo.color.a - 2 * Time.deltaTime;
				Color color = logo.color;
				color.a = alpha;
				logo.color = color;
			}
		}
		if ((Input.GetButtonDown("Interact") && newGame_journalPage > 0 && newGame_journalPage < 6 && (isWaiting == false)))
		{
			isWaiting = true;
			StartCoroutine(PageContinue());
		}
		if ((Input.GetButtonDown("Back") && newGame_journalPage > 0 && newGame_journalPage < 6 && (isWaiting == false)))
		{
			isWaiting = true;
			StartCoroutine(PageBack());
		}
		// The cursor is locked and hidden on every frame, so the menu can only be worked through
		// EventSystem selection with keyboard or controller input.
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}

	public virtual void MainMenuButton()
	{
		// Runs the whole startup sequence again, including the 8 second wait.
		StartCoroutine(StartMenu());
	}

	public virtual IEnumerator StartMenu()
	{
		// After 8 seconds the logo starts to fade in; the next 2 second wait roughly matches the
		// time Update needs to fade it in fully.
		yield return new WaitForSeconds(8);
		showLogo = true;
		yield return new WaitForSeconds(2);
		menu.SetActive(true);
		// StartNewGame writes 0 to checkpoint, so Continue is only offered once something else has
		// stored a positive checkpoint.
		if (PlayerPrefs.GetInt("checkpoint") > 0)
		{
			continueButton.SetActive(true);
			EventSystem.current.SetSelectedGameObject(continueButton);
		}
		else
		{
			continueButton.SetActive(false);
			EventSystem.current.SetSelectedGameObject(newGameButton);
		}
	}

	public virtual void ContinueButton()
	{
		StartCoroutine(Continue());
	}

	public virtual IEnumerator Continue()
	{
		menu.SetActive(false);
		fade.GetComponent<fade>().FadeInSlow();
		soundManager_ambience.GetComponent<manager_soundAmbience>().FadeIn();
		yield return new WaitForSeconds(2);
		// Scene by respawn value: below 15 World1, 15 Portal1, 16 or 17 World2, 18 Portal2, 19 to
		// 26 World3, 27 Portal3. For example, respawn 20 loads World3. The ranges do not overlap,
		// so at most one scene loads, and values above 27 load none.
		if (PlayerPrefs.GetInt("respawn") < 15)
		{
			SceneManager.LoadScene("World1");
		}
		if (PlayerPrefs.GetInt("respawn") == 15)
		{
			SceneManager.LoadScene("Portal1");
		}
		if (PlayerPrefs.GetInt("respawn") == 16 || PlayerPrefs.GetInt("respawn") == 17)
		{
			SceneManager.LoadScene("World2");
		}
		if (PlayerPrefs.GetInt("respawn") == 18)
		{
			SceneManager.LoadScene("Portal2");
		}
		if (PlayerPrefs.GetInt("respawn") > 18 && PlayerPrefs.GetInt("respawn") < 27)
		{
			SceneManager.LoadScene("World3");
		}
		if (PlayerPrefs.GetInt("respawn") == 27)
		{
			SceneManager.LoadScene("Portal3");
		}
	}

	public virtual void NewGameButton()
	{
		StartCoroutine(NewGame());
	}

	public virtual IEnumerator NewGame()
	{
		// The page index only becomes 1 after page 1 is shown, so input stays ignored while the
		// menu closes and the journal opens.
		showLogo = false;
		yield return new WaitForSeconds(0.2f);
		menu.SetActive(false);
		yield return new WaitForSeconds(1);
		journal.SetActive(true);
		journalPage[1].SetActive(false);
		journalPage[2].SetActive(false);
		journalPage[3].SetActive(false);
		journalPage[4].SetActive(false);
		yield return new WaitForSeconds(0.6f);
		journalPage[1].SetActive(true);
		soundManager.GetComponent<manager_sound2D>().Journal();
		newGame_journalPage = 1;
		isWaiting = false;
	}

	public virtual IEnumerator PageContinue()
	{
		// For pages 1 to 3, every page is hidden, and the next one appears 0.6 seconds later with
		// the journal sound. For example, page 2 becomes page 3.
		if (newGame_journalPage > 0 && newGame_journalPage < 4)
		{
			newGame_journalPage++;
			journal.SetActive(true);
			journalPage[1].SetActive(false);
			journalPage[2].SetActive(false);
			journalPage[3].SetActive(false);
			journalPage[4].SetActive(false);
			yield return new WaitForSeconds(0.6f);
			journalPage[newGame_journalPage].SetActive(true);
			soundManager.GetComponent<manager_sound2D>().Journal();
			isWaiting = false;
		}
		else if (newGame_journalPage == 4)
		{
			newGame_journalPage++;
			journal.SetActive(false);
			journalPage[1].SetActive(false);
			journalPage[2].SetActive(false);
			journalPage[3].SetActive(false);
			journalPage[4].SetActive(false);
			yield return new WaitForSeconds(0.2f);
			controls.SetActive(true);
			isWaiting = false;
		}
		else if (newGame_journalPage == 5)
		{
			newGame_journalPage++;
			yield return new WaitForSeconds(0.2f);
			controls.SetActive(false);
			StartCoroutine(StartNewGame());
		}
	}

	public virtual IEnumerator PageBack()
	{
		// Back on page 1 returns to the menu and fades the logo in again. The selection is cleared
		// first so New Game is applied as a new selection even if it was already selected.
		if (newGame_journalPage == 1)
		{
			yield return new WaitForSeconds(0.2f);
			newGame_journalPage = 0;
			journal.SetActive(false);
			journalPage[1].SetActive(false);
			journalPage[2].SetActive(false);
			journalPage[3].SetActive(false);
			journalPage[4].SetActive(false);
			showLogo = true;
			yield return new WaitForSeconds(0.6f);
			menu.SetActive(true);
			EventSystem.current.SetSelectedGameObject(null);
			EventSystem.current.SetSelectedGameObject(newGameButton);
			isWaiting = false;
		}
		else if (newGame_journalPage > 1 && newGame_journalPage < 5)
		{
			newGame_journalPage--;
			journal.SetActive(true);
			journalPage[1].SetActive(false);
			journalPage[2].SetActive(false);
			journalPage[3].SetActive(false);
			journalPage[4].SetActive(false);
			yield return new WaitForSeconds(0.6f);
			journalPage[newGame_journalPage].SetActive(true);
			soundManager.GetComponent<manager_sound2D>().Journal();
			isWaiting = false;
		}
		else if (newGame_journalPage == 5)
		{
			newGame_journalPage--;
			yield return new WaitForSeconds(0.2f);
			controls.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			journal.SetActive(true);
			journalPage[1].SetActive(false);
			journalPage[2].SetActive(false);
			journalPage[3].SetActive(false);
			journalPage[4].SetActive(false);
			yield return new WaitForSeconds(0.6f);
			journalPage[newGame_journalPage].SetActive(true);
			soundManager.GetComponent<manager_sound2D>().Journal();
			isWaiting = false;
		}
	}

	public virtual IEnumerator StartNewGame()
	{
		// These writes reset the progress keys to their starting values, most of them 0 while
		// gardenSphereLocation is 1. A respawn value of 0 makes Continue load World1, and a
		// checkpoint of 0 hides Continue.
		PlayerPrefs.SetInt("respawn", 0);
		PlayerPrefs.SetInt("cutscenePlayed", 0);
		PlayerPrefs.SetInt("lastTrial", 0);
		PlayerPrefs.SetInt("checkpoint", 0);
		PlayerPrefs.SetInt("lastLevel", 0);
		PlayerPrefs.SetInt("gotJournal", 0);
		PlayerPrefs.SetInt("telescopePosition", 0);
		PlayerPrefs.SetInt("moonGateOpen", 0);
		PlayerPrefs.SetInt("gotCompass", 0);
		PlayerPrefs.SetInt("gardenGateOpen", 0);
		PlayerPrefs.SetInt("gardenSphereLocation", 1);
		PlayerPrefs.SetInt("gardenSundialComplete", 0);
		PlayerPrefs.SetInt("gotGlasses", 0);
		PlayerPrefs.SetInt("windmillWeight", 0);
		PlayerPrefs.SetInt("gotPowerUp1", 0);
		PlayerPrefs.SetInt("artifact1Location", 0);
		PlayerPrefs.SetInt("artifact2Location", 0);
		PlayerPrefs.SetInt("artifact3Location", 0);
		PlayerPrefs.SetInt("artifact4Location", 0);
		PlayerPrefs.SetInt("openTempleEntranceOpen", 0);
		PlayerPrefs.SetInt("windmillFire", 0);
		PlayerPrefs.SetInt("gotPowerUp2", 0);
		PlayerPrefs.SetInt("crystalPosition", 0);
		PlayerPrefs.SetInt("gearBlockPosition", 0);
		PlayerPrefs.SetInt("gearGateOpen", 0);
		PlayerPrefs.SetInt("gearForestSecret", 0);
		PlayerPrefs.SetInt("gearForestGateOpen", 0);
		PlayerPrefs.SetInt("mistGardenGateOpen", 0);
		PlayerPrefs.SetInt("world2MazeGateOpen", 0);
		PlayerPrefs.SetFloat("energyRecoveryBonus", 0);
		PlayerPrefs.SetInt("world3_panel1", 0);
		PlayerPrefs.SetInt("world3_panel2", 0);
		PlayerPrefs.SetInt("world3_panel3", 0);
		PlayerPrefs.SetInt("world3_panel4", 0);
		PlayerPrefs.SetInt("Trial1", 0);
		PlayerPrefs.SetInt("Trial2", 0);
		PlayerPrefs.SetInt("Trial3", 0);
		PlayerPrefs.SetInt("Trial4", 0);
		PlayerPrefs.SetInt("Trial5", 0);
		PlayerPrefs.SetInt("Trial6", 0);
		PlayerPrefs.SetInt("Trial7", 0);
		PlayerPrefs.SetInt("Trial8", 0);
		PlayerPrefs.SetInt("Trial9", 0);
		PlayerPrefs.SetInt("Trial10", 0);
		yield return new WaitForSeconds(1);
		// The screen fade and the ambience fade start together, and World1 loads 2 seconds later,
		// the same timing Continue uses.
		fade.GetComponent<fade>().FadeInSlow();
		soundManager_ambience.GetComponent<manager_soundAmbience>().FadeIn();
		yield return new WaitForSeconds(2);
		SceneManager.LoadScene("World1");
	}

	public virtual void QuitButton()
	{
		// Application.Quit has no effect when the game runs inside the Unity editor.
		Application.Quit();
	}

	public virtual void Main()
	{
	}
}
