// The start: builds the scene and reads commands, one a line, until quit or the end of the input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        int seed = args.Length == 2 && args[0] == "--seed" ? int.Parse(args[1]) : Environment.TickCount;
        var player = new Player(seed);
        string line;
        while ((line = Console.ReadLine()) != null && player.Run(line))
        {
        }
    }
}
