// The start: builds the game's scenes and prefabs in code, as Unity's editor would, with blank
// placeholder art, runs the frames and takes typed commands, one a line, on standard input.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            GameOptions options;
            try
            {
                options = GameOptions.Parse(args);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine(GameOptions.Usage);
                return 2;
            }
            // The game's own log goes to standard error; the commands' reports to standard output.
            EngineHost.Log = s => Console.Error.WriteLine(s);
            GameSetup.Start(options);
            Console.WriteLine(CommandInterpreter.Help);
            CommandInterpreter commands = new CommandInterpreter();
            string line;
            while (!commands.Quit && (line = Console.ReadLine()) != null)
            {
                string report = commands.Execute(line);
                if (report.Length > 0)
                {
                    Console.WriteLine(report);
                }
            }
            StandIns.PromoAdsServer.Stop();
            return 0;
        }
    }
}
