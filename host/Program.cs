using System;

/// <summary>
/// Starts the game and plays the actions read from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameHost.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            GameHost.Run(line);
        }
    }
}
