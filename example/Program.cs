using System;
using System.IO;

namespace Example
{
    static class Program
    {
        /// <summary>
        /// Starts at "Loading" or the scene named on the command line; saves go to the file in PREFS_FILE, else
        /// game.prefs in the working folder.
        /// </summary>
        static void Main(string[] args)
        {
            string prefs = Environment.GetEnvironmentVariable("PREFS_FILE") ?? Path.GetFullPath("game.prefs");
            Host host = new Host(prefs, args.Length > 0 ? args[0] : "Loading");
            host.run(Console.In);
        }
    }
}
