// Stand-in for the host application's SDK, which can't be had: only the members that the
// add-on calls. Its licence check always refuses.
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Reflection;
using System.Windows.Threading;

namespace Olymp.Sdk
{
    public abstract class EntryPointBase
    {
        private readonly string pluginAssemblyFileName;

        protected EntryPointBase(string pluginAssemblyFileName)
        {
            this.pluginAssemblyFileName = pluginAssemblyFileName;
        }

        protected bool IsPluginAssemblyLoaded { get; private set; }

        public virtual void OnStartup(Dispatcher uiDispatcher)
        {
            // The add-on's assembly lies beside its entry point's own.
            var folder = Path.GetDirectoryName(GetType().Assembly.Location);
            var pluginAssembly = Assembly.LoadFrom(Path.Combine(folder, pluginAssemblyFileName));
            IsPluginAssemblyLoaded = true;
            OnPluginAssemblyLoaded(pluginAssembly);
        }

        protected virtual void OnPluginAssemblyLoaded(Assembly pluginAssembly)
        {
        }

        public virtual void OnMainWindowClosing(CancelEventArgs e)
        {
        }

        protected void ReportEvent<T>(EventHandler<T> handler, T e)
        {
            handler?.Invoke(this, e);
        }
    }

    public interface IAppPluginsLoading
    {
        bool IsPluginsLoadingCompleted { get; }
        event EventHandler PluginsLoadingCompleted;
    }
}

namespace Olymp.Sdk.Attributes
{
    [MetadataAttribute]
    public class ExportPluginAttribute : ExportAttribute
    {
        public ExportPluginAttribute(int order)
            : base(typeof(EntryPointBase))
        {
            Order = order;
        }

        public int Order { get; private set; }
    }
}

namespace Olymp.Sdk.Helper
{
    public class CompositionHelper
    {
        public static readonly CompositionHelper Default = new CompositionHelper();

        // The host sets its container here.
        public CompositionContainer Container { get; set; }
    }

    public static class LicenseHelper
    {
        // No licence server can be had, so every feature is refused.
        public static bool IsFeatureAvailable(Ellemex.License.LicenseLimitationId id)
        {
            return false;
        }
    }
}

namespace Olymp.Sdk.ViewModels
{
    public interface IAppStore
    {
        event EventHandler<ActivationEventArgs> SerialNumberActivated;
    }

    public class ActivationEventArgs : EventArgs
    {
    }
}

namespace Ellemex.License
{
    public enum LicenseLimitationId
    {
        DataBurning
    }
}
