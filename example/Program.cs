using System;

/// <summary>
/// Plays the game on the engine stand-in, one command a line from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Host.Run(line)) break;
        }
    }
}
