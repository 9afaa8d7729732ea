/*
 * A WPF window that can be built only through the static Generator. Generator passes in the view
 * manager, which the window keeps read-only, and the window has a fixed title and a 400 by 300
 * size.
 */
using System.Windows;
using Resto.Front.Api.UI;

namespace Plugin.AlroTra.App.Wpf.Views.Configs;

public sealed class MenuAppConfiguratorView : Window
{
    private MenuAppConfiguratorView(IViewManager viewManager)
    {
        this.ViewManager = viewManager;
        this.Title = "MenuApp Config";
        this.Width = 400;
        this.Height = 300;
    }

    public IViewManager ViewManager { get; }

    public static MenuAppConfiguratorView Generator(IViewManager viewManager)
    {
        return new MenuAppConfiguratorView(viewManager);
    }
}
