using System;

namespace LoveMath.Player
{
    /// The host's part of the game: `dotnet run --project player`, then typed commands (see README.md).
    public static class Program
    {
        public static int Main(string[] args)
        {
            Host.Boot(Host.DataFolder(args));
            string line;
            while (!Host.Quit && (line = Console.ReadLine()) != null)
            {
                string output = Host.Run(line);
                if (!string.IsNullOrEmpty(output)) Console.WriteLine(output);
            }
            return 0;
        }
    }
}
