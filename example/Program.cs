// The start: `dotnet run --project example -- SCRIPT` (no SCRIPT, or "-": commands from standard input).
// Player prefs are kept in the file named by BIRDBLAST_PREFS, else bird-blast.prefs here.
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = Environment.GetEnvironmentVariable("BIRDBLAST_PREFS") ?? "bird-blast.prefs";
        Game.Start(Path.GetFullPath(prefs));
        TextReader input = args.Length == 0 || args[0] == "-" ? Console.In : File.OpenText(args[0]);
        string line;
        while ((line = input.ReadLine()) != null) Game.Run(line);
    }
}
