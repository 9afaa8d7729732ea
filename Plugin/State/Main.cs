/*
 * Gives State the same Initialize, Run and Stop entry points as AlroTra; each body is empty, so
 * nothing happens.
 */
using System;
using System.Collections.Generic;

namespace Plugin.State
{
    internal static class PluginContext
    {
        public static void Initialize()
        {
        }
    }

    internal static class Main
    {
        public static void Run(Stack<IDisposable> subscriptions)
        {
        }

        public static void Stop()
        {
        }
    }
}
