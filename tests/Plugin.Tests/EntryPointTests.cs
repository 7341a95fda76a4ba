using System;
using System.Collections.Generic;
using Plugin.Extensions;
using Resto.Front.Api;
using Sentry;
using Serilog;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    /// <summary>
    /// Records each call of the terminal's plug-in log.
    /// </summary>
    internal sealed class RecordingLog : ILog
    {
        /// <summary>
        /// Exception is null for calls through the overloads that take none.
        /// </summary>
        public readonly List<(string Level, string Message, Exception Exception)> Calls =
            new List<(string, string, Exception)>();

        public void Info(string message)
        {
            Calls.Add(("Info", message, null));
        }

        public void Warn(string message)
        {
            Calls.Add(("Warn", message, null));
        }

        public void Error(string message)
        {
            Calls.Add(("Error", message, null));
        }

        public void Error(string message, Exception exception)
        {
            Calls.Add(("Error", message, exception));
        }
    }

    public class EntryPointTests
    {
        private readonly RecordingLog log = new RecordingLog();

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with an empty record.
        /// </summary>
        public EntryPointTests()
        {
            PluginContext.Log = log;
        }

        [Fact]
        public void LoadLogsTheModuleStartAndUnloadLogsItsStopThenPluginStopped()
        {
            var plugin = new EntryPoint();

            Assert.Contains(("Info", "TestPlugin 0.1.63 started", (Exception)null), log.Calls);
            Assert.DoesNotContain(log.Calls, call => call.Level == "Error");

            // Drops the load's calls so the comparison below sees only what unloading writes.
            log.Calls.Clear();
            plugin.Dispose();

            // Assert.Equal also checks order, so the module's stop must come before the plug-in's
            // own.
            Assert.Equal(new[] { ("Info", "TestPlugin stopped", (Exception)null), ("Info", "Plugin stopped.", null) },
                log.Calls);
        }

        [Fact]
        public void IikoSinkMapsErrorAndFatalToErrorInformationToInfoAndTheRestToWarn()
        {
            var exception = new InvalidOperationException("broken");

            using (var logger = new LoggerConfiguration().WriteTo.IikoSink().CreateLogger())
            {
                // The message is rendered with its property, so "fatal {Code}" with 7 becomes
                // "fatal 7". Fatal, like Error, lands on Error and keeps the exception.
                logger.Fatal(exception, "fatal {Code}", 7);
                logger.Fatal("fatal alone");
                logger.Information("information");
                logger.Error(exception, "error");
                logger.Warning("warning");
            }

            // These checks run only after the using block has disposed the logger.
            Assert.Equal(new[]
            {
                ("Error", "fatal 7", exception),
                ("Error", "fatal alone", null),
                ("Info", "information", null),
                ("Error", "error", exception),
                ("Warn", "warning", (Exception)null),
            }, log.Calls);
        }

        [Fact]
        public void LoadedPluginSendsErrorsToSentryButNotWarnings()
        {
            using (new EntryPoint())
            {
                // Only a captured event moves LastEventId, so the warning must leave it as it was
                // and the error must change it.
                var before = SentrySdk.LastEventId;

                Log.Warning("warning");
                Assert.Equal(before, SentrySdk.LastEventId);

                Log.Error("error");
                Assert.NotEqual(before, SentrySdk.LastEventId);
            }
        }
    }
}
