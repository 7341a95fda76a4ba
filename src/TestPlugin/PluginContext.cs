using Serilog;

namespace Plugin.TestPlugin
{
    public static class PluginContext
    {
        /// <summary>
        /// The module logs only through this logger, which tags its events with the plug-in's name.
        /// </summary>
        public static ILogger Logger { get; private set; }

        /// <summary>
        /// Takes the logger that EntryPoint has just configured.
        /// </summary>
        public static void Initialize()
        {
            Logger = Log.ForContext("PluginName", Consts.PluginName);
        }
    }
}
