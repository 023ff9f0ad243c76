// The start: runs the game's scene, takes the player's taps from standard input, one command a
// line, and prints what changes on screen. The save file is the first argument.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Scene scene = new Scene(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
        Console.Write(scene.Start());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.Write(scene.Run(line));
            }
        }
    }
}
