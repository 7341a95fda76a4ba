// Stand-in for the terminal's Front API (Resto.Front.Api), which no registry serves: only the
// members the plug-in calls. The terminal, its log and its licence check are not rebuilt.
using System;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public interface ILog
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Error(string message, Exception exception);
    }

    public static class PluginContext
    {
        /// <summary>
        /// The terminal's plug-in log, set by the terminal before it creates the plug-in.
        /// </summary>
        public static ILog Log { get; set; }
    }
}

namespace Resto.Front.Api.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
            ModuleId = moduleId;
        }

        public int ModuleId { get; }
    }
}
