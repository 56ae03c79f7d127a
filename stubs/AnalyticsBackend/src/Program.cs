// Stand-in for the analytics backend: the command line that serves it, "AnalyticsBackend.exe --port N [--file events.log]", until a key is pressed.
using System;

namespace AnalyticsBackend
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = 8690;
            string file = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                    port = int.Parse(args[i + 1]);
                else if (args[i] == "--file")
                    file = args[i + 1];
            }

            using (var backend = new AnalyticsBackendServer(port, file))
            {
                Console.WriteLine("Analytics backend stand-in at {0} (events: POST/GET {0}events); press a key to stop.", backend.Url);
                Console.Read();
            }
            return 0;
        }
    }
}
