using System;
using System.IO;
using Xunit;

public class StartTests
{
	// The start plays PreLoading -> Intro -> MainMenu -> Level_1 -> MainMenu and prints the game's own values.
	[Fact]
	public void StartPlaysThroughLevelOneAndBack()
	{
		// The console is restored in finally, so a failing Main cannot leave later tests writing
		// into this buffer.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { Assert.Equal(0, Program.Main()); }
		finally { Console.SetOut(console); }
		string text = output.ToString();
		Assert.Contains("Scene loaded: Intro", text);
		Assert.Contains("Died in the trap: spirits left 2", text);
		Assert.Contains("Respawned at x 42", text);
		Assert.Contains("Final score: 6050", text);
		Assert.Contains("Level_2Unlock 1, Level_2's button lit", text);
	}
}
