// The start: Unity's part. Builds the main scene (add "game2" for the second mode's hero), runs its
// frames and reads a player's commands, one a line, printing the screen after each.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Game game = new Game(args.Contains("game2"));
        Console.WriteLine(game.Screen());
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
            Console.WriteLine(game.Run(line));
    }
}
