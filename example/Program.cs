// Does the host's part: fills PluginContext, loads the plug-in, waits for Enter, then unloads it.
using System;
using Stubs;

new Host(args[0], args[1], args[2], Console.Out);
var plugin = new Plugin.EntryPoint();
Console.ReadLine();
plugin.Dispose();
