using System;
using System.Collections.Generic;

namespace Plugin.TestPlugin
{
    public static class Plugin
    {
        /// <summary>
        /// The module subscribes to no terminal event, so it pushes nothing onto subscriptions.
        /// The :l format renders string values without quotes.
        /// </summary>
        public static void Run(Stack<IDisposable> subscriptions, string version)
        {
            PluginContext.Logger.Information("{PluginName:l} {Version:l} started", Consts.PluginName, version);
        }

        public static void Stop()
        {
            PluginContext.Logger.Information("{PluginName:l} stopped", Consts.PluginName);
        }
    }
}
