/*
 * Compile-time constants shared by the plugin: the license module id on the entry point, the
 * logging endpoints, and release metadata attached to every log event.
 */
namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "https://YOUR_SENTRY_KEY@sentry.example/YOUR_PROJECT_ID";
        public const string ElkUrl = "https://logs.example";
        public const string ReleaseVersion = "0.1.63";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sdk-v7";
        public const string SourceName = "plugin";
        public const string PluginName = "TestPlugin";
    }
}
