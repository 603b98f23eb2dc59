// Plays the host's part: the program the engine would be. It starts the game at Logo and reads
// commands, one a line, from the terminal or from the file named as its argument.
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		Console.WriteLine(Host.Help);
		Host.Start("player.prefs");
		Host.Run(input, Console.Out);
	}
}
