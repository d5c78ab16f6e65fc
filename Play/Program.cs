/*
 * Plays a scripted session: it loads the first scene, runs frames through Wait, feeds input
 * through Host and prints the game state after each milestone. Tap holds a button for the given
 * time and then releases it. Wait sends OnTriggerStay to triggers at the player's position,
 * standing in for physics events. The run ends by quitting through the pause menu and printing
 * whether Host recorded the quit.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// Starts the game on the stand-in engine and plays one session as a user would, a line per step.
public static class Program
{
	public static void Main()
	{
		SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine($"scene loaded: {scene.name}");
		// Registered after the logging handler, so each scene's name is printed before Scenes.Load
		// builds its objects.
		SceneManager.sceneLoaded += Scenes.Load;
		SceneManager.LoadScene(Scenes.First);
		Host.Frame();

		Wait(1.5f);
		Wait(10.5f);
		// With nothing selected, ?. gives null and an empty name is printed.
		Print($"menu shown, selected: {EventSystem.current.currentSelectedGameObject?.name}");
		GameObject.Find("manager_mainMenu").GetComponent<manager_mainMenu>().NewGameButton();
		Wait(2f);
		for (int page = 1; page <= 5; page++)
		{
			Print($"journal page {page}" + (page == 5 ? " (controls)" : ""));
			Tap("Interact", 1f);
		}
		Wait(3.5f);
		Print("opening cutscene");
		Wait(10f);
		Tap("Interact", 2.5f);
		Print("cutscene over");

		Host.SetAxis("Vertical", 1f);
		Wait(2f);
		Host.SetAxis("Vertical", 0f);
		Print("walked forward");
		Tap("Interact", 0.5f);
		Print("journal taken");
		Tap("Interact", 0.5f);
		Tap("Journal", 0.5f);
		Print("journal open");
		Tap("Journal", 0.5f);
		Tap("Cancel", 0.5f);
		Print("paused");
		Pause().Resume();
		Wait(0.5f);
		Print("resumed");
		Tap("Cancel", 0.5f);
		Print("paused");
		Pause().Quit();
		Wait(0.1f);
		Console.WriteLine(Host.quit ? "quit" : "still running");
	}

	// The pause menu's buttons call these; it is active while the menu shows.
	static manager_pauseMenu Pause() => GameObject.Find("manager_pauseMenu").GetComponent<manager_pauseMenu>();

	static void Print(string step)
	{
		var player = GameObject.Find("Player");
		// The player test uses UnityEngine.Object's bool conversion, so scenes without a Player
		// leave out the position.
		Console.WriteLine($"{step} | state {manager_state.gameState}" + (player ? $" | player {player.transform.position}" : "") + $" | checkpoint {PlayerPrefs.GetInt("checkpoint")}");
	}

	static void Tap(string button, float wait)
	{
		Host.Press(button);
		Wait(wait);
		Host.Release(button);
	}

	// Runs frames, delivering the trigger events of the player standing in a trigger.
	static void Wait(float seconds)
	{
		float end = Time.time + seconds;
		// Also stops early once a quit is recorded, so the remaining steps run without frames.
		while (Time.time < end && !Host.quit)
		{
			Host.Frame();
			var player = GameObject.Find("Player")?.GetComponent<CharacterController>();
			if (player == null) continue;
			// A zero radius finds only the trigger colliders containing the player's position. The
			// player's CharacterController is passed as the collider.
			foreach (var trigger in Physics.OverlapSphere(player.transform.position, 0f).Where(c => c.isTrigger))
				trigger.SendMessage("OnTriggerStay", player, SendMessageOptions.DontRequireReceiver);
		}
	}
}
