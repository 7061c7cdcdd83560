// Plain stand-in for the Awesome.Iiko.ViewSession library, which hosts the plug-in's windows;
// no window can be shown here, so it only opens and closes the session.
using Serilog;

namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize() => Log.Information("View session opened");
        public static void Shutdown() => Log.Information("View session closed");
    }
}
