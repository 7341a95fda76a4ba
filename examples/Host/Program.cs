// Plays the terminal: it gives the plug-in a log, loads it, and unloads it on Enter or at the end
// of standard input.
using System;
using Resto.Front.Api;

namespace Plugin.Host
{
    /// <summary>
    /// Stands in for the terminal's plug-in log: one line a call, the level first.
    /// </summary>
    internal sealed class ConsoleLog : ILog
    {
        public void Info(string message)
        {
            Console.WriteLine("INFO " + message);
        }

        public void Warn(string message)
        {
            Console.WriteLine("WARN " + message);
        }

        public void Error(string message)
        {
            Console.WriteLine("ERROR " + message);
        }

        public void Error(string message, Exception exception)
        {
            Console.WriteLine("ERROR " + message + " " + exception);
        }
    }

    internal static class Program
    {
        private static void Main()
        {
            PluginContext.Log = new ConsoleLog();
            var plugin = new EntryPoint();
            Console.ReadLine();
            plugin.Dispose();
        }
    }
}
