/*
 * Loads the add-on as a host would: each test builds a MEF container over DataBurning.dll in the
 * base folder and takes its EntryPointBase export, then checks its type or that the main window's
 * closing reaches EntryPoint's static MainWindowClosing event.
 */
using Olymp.Plugins.DataBurning.Plugin;
using Olymp.Sdk;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using Xunit;

public class EntryPointTests
{
    // The host finds its add-ons in a folder, as this container does.
    private static EntryPointBase LoadPlugin()
    {
        var folder = AppDomain.CurrentDomain.BaseDirectory;
        var container = new CompositionContainer(new DirectoryCatalog(folder, "DataBurning.dll"));
        // GetExportedValue throws unless exactly one EntryPointBase export is found.
        return container.GetExportedValue<EntryPointBase>();
    }

    [Fact]
    public void HostFindsTheAddOn()
    {
        Assert.IsType<EntryPoint>(LoadPlugin());
    }

    [Fact]
    public void MainWindowClosingReachesSubscribers()
    {
        var plugin = LoadPlugin();
        object sender = null;
        EntryPoint.MainWindowClosing += (s, e) => { sender = s; e.Cancel = true; };
        var args = new CancelEventArgs();
        plugin.OnMainWindowClosing(args);
        Assert.Same(plugin, sender);
        Assert.True(args.Cancel);
    }
}
