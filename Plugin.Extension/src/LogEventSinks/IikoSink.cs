/*
 * Forwards Serilog events to the iiko front plugin log, rendering each message with the stored
 * format provider and choosing the PluginContext.Log method from the event level.
 */
using System;
using Serilog.Core;
using Serilog.Events;
using Resto.Front.Api;

namespace Plugin.Extension.LogEventSinks
{
    public class IikoSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;

        public IikoSink(IFormatProvider formatProvider)
        {
            this._formatProvider = formatProvider;
        }
        /// <inheritdoc />
        public void Emit(LogEvent logEvent)
        {
            var writeToLogString = logEvent.RenderMessage(_formatProvider);

            // Only Error events pass their exception along; Information maps to Info, and any
            // other level, Fatal and Debug included, becomes Warn.
            if (logEvent.Level == LogEventLevel.Error && logEvent.Exception != null)
                PluginContext.Log.Error(writeToLogString, logEvent.Exception);
            else if (logEvent.Level == LogEventLevel.Error)
                PluginContext.Log.Error(writeToLogString);
            else if (logEvent.Level == LogEventLevel.Information)
                PluginContext.Log.Info(writeToLogString);
            else
                PluginContext.Log.Warn(writeToLogString);
        }
    }
}
