// The start: plays the engine host's part. It loads the start-up scene, then Main, and takes a
// player's commands from standard input, a line each.
using System;

public static class Program
{
    public static void Main()
    {
        Game.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Game.Execute(line);
        }
    }
}
