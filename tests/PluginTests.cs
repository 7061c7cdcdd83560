/*
 * Three xUnit tests drive the plug-in through the stub Host, whose log lines land in a
 * StringWriter. They check what start writes, how Serilog events reach Sentry with host tags, what
 * order stop writes in, how a start failure is reported, and how the host-log sink maps each
 * Serilog level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Plugin.Extension;
using Resto.Front.Api;
using Sentry;
using Serilog;
using Stubs;
using Xunit;

namespace Plugin.Tests
{
    // One class: the logger, the Sentry SDK and PluginContext are static.
    public class PluginTests
    {
        /// <summary>
        /// Exact line that must come last in the host log once start has finished.
        /// </summary>
        private const string StartWarning = "WARN Start project:\"iiko-ixtano\", version:\"0.4.7\", env:\"dev\"";

        [Fact]
        public void StartReportsToHostLogAndSentryAndStopFlushesLast()
        {
            var hostLog = new StringWriter();
            // The instance is discarded: its constructor already put itself into PluginContext.Log
            // and PluginContext.Operations.
            new Host("Cashier 1", "Cafe Central", "D-01", hostLog);
            var plugin = new EntryPoint();
            var started = hostLog.ToString();
            Assert.EndsWith(StartWarning + Environment.NewLine, started);
            Assert.Contains("INFO View session opened", started);
            Assert.Contains("INFO \"IxtanoPlugin\" runs on terminal \"Cashier 1\"", started);

            var events = new List<SentryEvent>();
            // The processor records each event and returns null, which makes the Sentry SDK drop
            // it, so nothing is sent.
            SentrySdk.ConfigureScope(scope => scope.AddEventProcessor(e =>
            {
                events.Add(e);
                return null;
            }));
            Log.Warning("Till {Number} low", 3);
            Log.Information("Order taken");
            // The Information line makes no Sentry event, so only the Warning is recorded.
            var sent = Assert.Single(events);
            Assert.Equal("Till 3 low", sent.Message.Message);
            // Through the stub sink, Warning is Serilog level 3, minus 1 gives 2, which is
            // SentryLevel.Warning.
            Assert.Equal(SentryLevel.Warning, sent.Level);
            Assert.Equal("Cashier 1", sent.Tags["TerminalName"]);
            Assert.Equal("Cafe Central", sent.Tags["RestaurantName"]);
            Assert.Equal("D-01", sent.Tags["DepartmentCode"]);

            plugin.Dispose();
            // Keeps only what was written after the start snapshot.
            var stopped = hostLog.ToString().Substring(started.Length);
            Assert.StartsWith("WARN Till 3 low", stopped);
            Assert.EndsWith("INFO \"IxtanoPlugin\" stops" + Environment.NewLine + "INFO View session closed"
                + Environment.NewLine + "INFO Plugin stopped." + Environment.NewLine, stopped);
        }

        [Fact]
        public void StartFailureGoesToHostLogWithoutStartWarning()
        {
            var hostLog = new StringWriter();
            new Host("Cashier 1", "Cafe Central", "D-01", hostLog);
            // Any call through Operations now throws NullReferenceException, and the message of
            // that exception starts as asserted below; Log still points at the host.
            PluginContext.Operations = null;
            new EntryPoint();
            Assert.StartsWith("ERROR Object reference not set", hostLog.ToString());
            Assert.DoesNotContain("Start project", hostLog.ToString());
        }

        [Fact]
        public void IikoSinkMapsLevelsToHostLog()
        {
            var hostLog = new StringWriter();
            new Host("Cashier 1", "Cafe Central", "D-01", hostLog);
            // Verbose lets every level reach the sink, and disposing the logger ends the block
            // before the log is read.
            using (var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger())
            {
                logger.Error(new Exception("boom"), "failed");
                logger.Error("error");
                logger.Information("info");
                logger.Warning("warning");
                logger.Fatal(new Exception("lost"), "fatal");
                logger.Debug("debug");
            }
            // Only the Error call with an exception appends that exception's text. Fatal and Debug
            // both come out as WARN. The final empty item gives the trailing newline.
            Assert.Equal(string.Join(Environment.NewLine, "ERROR failed System.Exception: boom", "ERROR error",
                "INFO info", "WARN warning", "WARN fatal", "WARN debug", ""), hostLog.ToString());
        }
    }
}
