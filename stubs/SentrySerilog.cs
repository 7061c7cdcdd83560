// Stand-in for the Sentry.Serilog package, which no registry here serves: a Serilog sink that
// hands events and breadcrumbs on to the real Sentry SDK.
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    public class SentrySerilogOptions : SentryOptions
    {
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }
        public LogEventLevel MinimumEventLevel { get; set; }
    }

    internal sealed class SentrySink : ILogEventSink, IDisposable
    {
        private readonly SentrySerilogOptions options;
        private readonly IDisposable sdk;

        public SentrySink(SentrySerilogOptions options)
        {
            this.options = options;
            sdk = SentrySdk.Init(options);
        }

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();
            // Serilog's Verbose and Debug both map to Sentry's Debug; each level above is one step higher.
            var level = (SentryLevel)Math.Max(0, (int)logEvent.Level - 1);
            if (logEvent.Level >= options.MinimumEventLevel)
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = level });
            if (logEvent.Level >= options.MinimumBreadcrumbLevel)
                SentrySdk.AddBreadcrumb(message);
        }

        /// <summary>
        /// Called by Log.CloseAndFlush(): disposing the SDK flushes pending events.
        /// </summary>
        public void Dispose() => sdk.Dispose();
    }
}

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration,
            Action<SentrySerilogOptions> configure)
        {
            var options = new SentrySerilogOptions();
            configure(options);
            return loggerConfiguration.Sink(new SentrySink(options));
        }
    }
}
