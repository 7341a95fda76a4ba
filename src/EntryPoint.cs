/*
 * Hosts the plugin for the front API. Construction sets up Serilog, initializes the plugin
 * context, and starts the plugin, which pushes its disposables onto a shared stack. Disposal stops
 * the plugin, pops and disposes each disposable in reverse order, then flushes the logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Sentry;
using Serilog;
using Serilog.Events;
using Serilog.Sinks.Http;

namespace Plugin
{
    [PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
    public sealed class EntryPoint : IFrontPlugin
    {
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();
            // Startup failures are logged to the host log rather than thrown, so the host still
            // gets an instance. Any subscriptions pushed before the failure stay on the stack for
            // Dispose.
            try
            {
                InitializeComponents();
                TestPlugin.Plugin.Run(subscriptions, Consts.ReleaseVersion);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            // The logger is assigned first so that log calls made during context setup and Run
            // reach the configured sinks.
            InitializeLogger();
            TestPlugin.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            // Every event carries four properties from Consts. The HTTP sink has no queue byte
            // limit, and Sentry takes only Error and above, for both events and breadcrumbs.
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
                .WriteTo.Http(
                    Consts.ElkUrl,
                    queueLimitBytes: null
                )
                .WriteTo.Sentry(options =>
                {
                    options.Dsn = Consts.SentryDsn;
                    options.SendDefaultPii = true;
                    options.StackTraceMode = StackTraceMode.Enhanced;
                    options.Environment = Consts.ReleaseType;
                    options.Release = Consts.ReleaseVersion;
                    options.MinimumBreadcrumbLevel = LogEventLevel.Error;
                    options.MinimumEventLevel = LogEventLevel.Error;
                    options.DefaultTags.Add("ProjectName", Consts.ProjectName);
                    options.DefaultTags.Add("SourceName", Consts.SourceName);
                    options.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
                    options.DefaultTags.Add("ReleaseType", Consts.ReleaseType);
                })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        public void Dispose()
        {
            try
            {
                // Stop runs before the subscriptions are disposed, and a failure here does not
                // skip their disposal.
                TestPlugin.Plugin.Stop();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Each Dispose has its own try, so one failing subscription still lets the rest be
            // disposed.
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            // Serilog is closed here, so the stop message that follows goes straight to the host
            // log.
            Log.CloseAndFlush();

            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
