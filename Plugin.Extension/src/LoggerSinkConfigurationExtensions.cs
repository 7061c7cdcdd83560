/*
 * Adds a WriteTo-style extension that registers a new IikoSink on a Serilog sink configuration and
 * returns the LoggerConfiguration so setup calls can keep chaining.
 */
using Serilog;
using Serilog.Core;
using Serilog.Configuration;
using System;
using Plugin.Extension.LogEventSinks;

namespace Plugin.Extension
{
    public static class LoggerSinkConfigurationExtensions
    {
        public static LoggerConfiguration IikoSink(
          this LoggerSinkConfiguration loggerConfiguration,
          IFormatProvider formatProvider = null
        )
        {
            return loggerConfiguration.Sink(new IikoSink(formatProvider));
        }
    }
}
