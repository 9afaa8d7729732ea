/*
 * Adds a "MenuApp Config" button to the plugins menu that opens the configurator view, and
 * releases that registration when disposed.
 */
using System;
using System.Reactive.Disposables;
using Plugin.AlroTra.App.Wpf.Views.Configs;
using Resto.Front.Api;
using Resto.Front.Api.UI;
using Serilog;

namespace Plugin.AlroTra.App.Handlers;

public sealed class PluginButtonsHandler : IDisposable
{
    private readonly IDisposable _subscription;

    internal PluginButtonsHandler()
    {
        // The button registration's handle is kept in a CompositeDisposable, so one Dispose call
        // releases everything added to it.
        this._subscription = new CompositeDisposable
        {
            PluginContext.Operations.AddButtonToPluginsMenu("MenuApp Config", OpenMenuAppConfigurator)
        };
    }

    private void OpenMenuAppConfigurator((IViewManager viewManager, IReceiptPrinter receiptPrinter) args)
    {
        // Any exception raised while opening the view is caught and logged here, so it never
        // escapes the menu-click handler.
        try
        {
            PluginContext.ViewSession.ShowView(() => MenuAppConfiguratorView.Generator(args.viewManager));
        }
        catch (Exception e)
        {
            Log.Error(e, e.Message);
        }
    }

    public void Dispose()
    {
        this._subscription.Dispose();
        GC.SuppressFinalize(this);
    }
}
