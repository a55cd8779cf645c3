// The start: boots the game on a headless phone and runs the commands typed on standard input, one a line.
using System;
using System.IO;

namespace Player
{
    public static class Program
    {
        const string Help = "usage: Player [--data DIR] [--fresh]\n"
            + "  --data DIR  the data folder (saves, expansion files); else $GAME_DATA; else ./data\n"
            + "  --fresh     delete the data folder first, as a fresh install\n"
            + "commands, one a line on standard input: " + Phone.Commands;

        public static int Main(string[] args)
        {
            // The GAME_DATA variable is only the default: a later --data replaces it, and when
            // both are missing or empty the folder becomes "data" under the current directory.
            string data = Environment.GetEnvironmentVariable("GAME_DATA");
            bool fresh = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    // The guard sends a trailing --data with no value to the default case, so it
                    // prints the help to standard error and exits with 2.
                    case "--data" when i + 1 < args.Length: data = args[++i]; break;
                    case "--fresh": fresh = true; break;
                    case "--help": case "-h": Console.WriteLine(Help); return 0;
                    default: Console.Error.WriteLine(Help); return 2;
                }
            }
            if (string.IsNullOrEmpty(data)) data = Path.Combine(Directory.GetCurrentDirectory(), "data");
            data = Path.GetFullPath(data);
            // --fresh deletes the whole folder and its contents before the Phone constructor
            // creates it again, so the game starts with no saves or expansion files.
            if (fresh && Directory.Exists(data)) Directory.Delete(data, true);

            var phone = new Phone(data);
            phone.Boot();
            // Phone.Quit turns true after a typed quit or once the game asks to quit; a null read
            // is run as "quit", so the loop ends there.
            while (!phone.Quit)
            {
                string line = Console.ReadLine();
                // The end of input closes the app as `quit` does.
                string output = phone.Execute(line ?? "quit");
                if (output.Length > 0) Console.WriteLine(output);
                if (line == null) break;
            }
            return 0;
        }
    }
}
