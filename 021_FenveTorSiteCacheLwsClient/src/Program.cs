// The client program's WinInetHelper is the one of FenveTor.QuadeLor.
global using WinInetHelper = FenveTor.QuadeLor.Browser.WinInetHelper;

using System;
using System.Diagnostics;

namespace FenveTor.SiteCache.LwsClient
{
    /// <summary>
    /// The client program's log (its Main is not in the repo): time-stamped lines to the trace
    /// listeners.
    /// </summary>
    public static class Program
    {
        public static void WriteLog(string message)
        {
            Trace.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {message}");
        }
    }
}
