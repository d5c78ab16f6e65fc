using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	// The start: intro, main menu, New Game through the journal pages, the cutscene, a walk, the journal pickup,
	// the journal, the pause menu and Quit.
	[Fact]
	public void StartPlaysTheSessionToQuit()
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try { Program.Main(); }
		finally { Console.SetOut(console); }
		string log = output.ToString();
		Assert.Contains("scene loaded: MainMenu", log);
		Assert.Contains("menu shown, selected: newGameButton", log);
		Assert.Matches(@"journal taken \| state 3 .*checkpoint 1", log);
		Assert.Contains("journal open | state 4", log);
		Assert.EndsWith("quit" + Environment.NewLine, log);
		Assert.True(Host.quit);
	}
}
