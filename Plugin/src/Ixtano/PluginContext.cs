using Resto.Front.Api.Data.Organization;

namespace Plugin.Ixtano
{
    public static class PluginContext
    {
        /// <summary>
        /// The host terminal, read once on start for the Ixtano logic.
        /// </summary>
        public static ITerminal Terminal { get; private set; }

        public static void Initialize()
        {
            Terminal = Resto.Front.Api.PluginContext.Operations.GetHostTerminal();
        }
    }
}
