// Does the host application's part and no more: it finds the add-on through MEF, starts it with
// the UI dispatcher and tells it when the main window closes.
using Olymp.Sdk;
using Olymp.Sdk.Helper;
using System;
using System.ComponentModel.Composition.Hosting;
using System.Windows;

public static class Program
{
    [STAThread]
    public static void Main()
    {
        var app = new Application();
        var catalog = new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, "DataBurning.dll");
        CompositionHelper.Default.Container = new CompositionContainer(catalog);
        var plugin = CompositionHelper.Default.Container.GetExportedValue<EntryPointBase>();
        plugin.OnStartup(app.Dispatcher);
        var window = new Window { Title = "Host" };
        window.Closing += (sender, e) => plugin.OnMainWindowClosing(e);
        app.Run(window);
    }
}
