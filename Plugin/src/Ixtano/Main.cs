/*
 * Logs the plug-in's start with the host terminal's name and logs its stop; Run reads
 * PluginContext.Terminal, so PluginContext.Initialize must run first.
 */
using System;
using System.Collections.Generic;
using Plugin.Extension;
using Serilog;

namespace Plugin.Ixtano
{
    public static class Main
    {
        public static void Run(Stack<IDisposable> subscriptions)
        {
            Log.Information("{PluginName} runs on terminal {TerminalName}", Consts.PluginName, PluginContext.Terminal.Name);
        }

        public static void Stop()
        {
            Log.Information("{PluginName} stops", Consts.PluginName);
        }
    }
}
