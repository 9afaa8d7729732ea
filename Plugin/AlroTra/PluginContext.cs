/*
 * Holds the host operations and the view session for the whole plugin. Both are null until
 * Initialize runs, and each later call replaces them with a fresh session.
 */
using Awesome.Iiko.ViewSession;
using Resto.Front.Api;

namespace Plugin.AlroTra
{
    internal static class PluginContext
    {
        public static Host Operations { get; private set; }
        public static ViewSession ViewSession { get; private set; }

        public static void Initialize()
        {
            Operations = Resto.Front.Api.PluginContext.Operations;
            ViewSession = new ViewSession();
        }
    }
}
