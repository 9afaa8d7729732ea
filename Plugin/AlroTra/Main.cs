/*
 * Run pushes a PluginButtonsHandler onto the caller's subscription stack. Stop closes any open
 * view through the shared ViewSession, so PluginContext.Initialize must have run first.
 */
using System;
using System.Collections.Generic;
using Plugin.AlroTra.App.Handlers;

namespace Plugin.AlroTra
{
    internal static class Main
    {
        public static void Run(Stack<IDisposable> subscriptions)
        {
            subscriptions.Push(new PluginButtonsHandler());
        }

        public static void Stop()
        {
            PluginContext.ViewSession.CloseView();
        }
    }
}
