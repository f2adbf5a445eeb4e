using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game's state is static (DotsManager's statics, the engine's scene, time and preferences).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh scene, as the example does, and runs the example's commands.
/// </summary>
static class Play
{
    public static DotsManager Dots
    {
        get { return Game.Dots; }
    }

    public static void Start()
    {
        DotsManager.GAME_TYPE = DotsManager.GAME_TYPES.NONE;
        DotsManager.CURR_LEVEL = "Easy";
        DotsManager.friendName = "friend";
        DotsManager.TURN = 0;
        Game.Start();
    }

    /// <summary>
    /// Runs the commands and returns what the game printed meanwhile.
    /// </summary>
    public static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Array.ForEach(commands, Game.Execute);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static GameObject Find(string name)
    {
        return Game.Objects[name];
    }

    public static UILabel Label(string name)
    {
        return Find(name).GetComponent<UILabel>();
    }

    /// <summary>
    /// A fresh pass-and-play board of that grid, drawn.
    /// </summary>
    public static void Board(string grid)
    {
        Start();
        Run("click OnSinglePlayerClick", "click OnVsFriendClick", "click " + grid, "click OnGoClick", "wait 0.1");
    }

    public static void Claim(int doer, params int[] lines)
    {
        foreach (int line in lines)
        {
            Dots.GetLine(line).LineSelection(line, doer);
        }
    }

    /// <summary>
    /// Claims every line of an n x n board in id order: the vertical lines close the boxes one by
    /// one, the first playerBoxes of them for the player and the rest for the opponent.
    /// </summary>
    public static void Fill(int n, int playerBoxes)
    {
        int horizontal = n * (n + 1);
        for (int line = 1; line <= 2 * horizontal; line++)
        {
            bool closes = line > horizontal && (line - horizontal - 1) % (n + 1) != 0;
            Claim(closes && playerBoxes-- > 0 ? DotsManager.DOER_PLAYER : DotsManager.DOER_AI, line);
        }
    }
}
