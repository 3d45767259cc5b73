// Stand-in for the Android head: the program's start. It starts the app on the stand-in platform,
// shows the current page as text whenever the app is idle, and reads the user's touches as
// commands from standard input (see the README).
using System;

namespace evvovel.host
{
    public static class Program
    {
        public const string Prompt = "> ";

        public static void Main()
        {
            var host = Host.Start();
            while (!host.Quitting)
            {
                Console.Out.Write(host.Render());
                Console.Out.Write(Prompt);
                Console.Out.Flush();
                var line = Console.In.ReadLine();
                if (line == null)
                {
                    break;
                }
                var result = host.Execute(line);
                if (result != null)
                {
                    Console.Out.WriteLine(result);
                }
            }
        }
    }
}
