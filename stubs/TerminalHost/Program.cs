// Stands in for switching on the Android device and opening the app: the console program. It reads the
// person's commands from standard input (typed or piped, one per line) and prints the screen after each.
using System;

namespace TerminalHost
{
    static class Program
    {
        static int Main(string[] args)
        {
            HostOptions options;
            try
            {
                options = HostOptions.Parse(args);
            }
            catch (ArgumentException ex)
            {
                Console.Error.WriteLine(ex.Message);
                Console.Error.WriteLine(HostOptions.Usage);
                return 2;
            }

            bool piped = Console.IsInputRedirected;
            using (var host = Host.Start(options))
            {
                Console.Write(host.Screen);
                while (!host.HasQuit)
                {
                    if (!piped)
                        Console.Write("> ");
                    string line = Console.ReadLine();
                    if (line == null)
                        break;
                    if (piped)
                        Console.WriteLine("> " + line);
                    Console.Write(host.Run(line));
                }
            }
            return 0;
        }
    }
}
