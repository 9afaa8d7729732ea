// Stand-in for the host program: its terminal data, its plugins menu and its plugin log.
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using Resto.Front.Api.UI;

namespace Resto.Front.Api
{
    public sealed class Host : IViewManager, IReceiptPrinter
    {
        private readonly Terminal terminal;
        private readonly TerminalsGroup terminalsGroup;
        private readonly Restaurant restaurant;

        public Host(Terminal terminal, TerminalsGroup terminalsGroup, Restaurant restaurant)
        {
            this.terminal = terminal;
            this.terminalsGroup = terminalsGroup;
            this.restaurant = restaurant;
            PluginContext.Log = this;
            PluginContext.Operations = this;
        }

        public List<string> LogLines { get; } = new();

        public Dictionary<string, Action<(IViewManager, IReceiptPrinter)>> Menu { get; } = new();

        public Terminal GetHostTerminal() => terminal;

        public TerminalsGroup GetHostTerminalsGroup() => terminalsGroup;

        public Restaurant GetHostRestaurant() => restaurant;

        public IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager viewManager, IReceiptPrinter receiptPrinter)> callback)
        {
            Menu.Add(caption, callback);
            return Disposable.Create(() => Menu.Remove(caption));
        }

        public void Press(string caption)
        {
            try
            {
                Menu[caption]((this, this));
            }
            catch (Exception e)
            {
                Error(e.Message, e);
            }
        }

        public void Info(string message) => Write("INFO " + message);

        public void Warn(string message) => Write("WARN " + message);

        public void Error(string message, Exception exception) => Write($"ERROR {message} ({exception?.GetType().Name})");

        private void Write(string line)
        {
            LogLines.Add(line);
            Console.WriteLine(line);
        }
    }
}
