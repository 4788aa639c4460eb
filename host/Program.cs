using System;

/// <summary>
/// The start: loads the game as Unity would, runs its first frame, then plays the typed commands.
/// The save folder is the setting PERSISTENT_DATA_PATH (see README.md).
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameScenes.Boot();
        Player.Frames(1);
        Console.WriteLine(Player.Help);
        Console.WriteLine(Player.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Player.Run(line);
            if (output == null) break;
            if (output != "") Console.WriteLine(output);
        }
    }
}
