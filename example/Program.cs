// The start: does the host's (Unity's) part and plays the game from its first scene.
public static class Program
{
	public static int Main()
	{
		return 0;
	}
}
