using System;
using UnityEngine;

/// <summary>
/// Starts the game as the engine does, by loading its first scene, then reads one command a line from
/// standard input until it ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            if (!Host.Execute(line))
                Console.WriteLine(Host.Usage);
        }
        Engine.Quit();
    }
}
