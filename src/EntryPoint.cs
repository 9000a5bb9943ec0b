/*
 * Starts the plugin only once the DataBurning license feature is available. If the license holds
 * at startup, base startup runs at once. Otherwise, after plugin loading completes, a subscription
 * to serial-number activation is queued on the UI dispatcher, and activation then runs base
 * startup if the license now holds. Loading the plugin assembly merges its string resources, and
 * main-window closing is relayed to a static event.
 */
using Olymp.Sdk;
using Olymp.Sdk.Attributes;
using Olymp.Sdk.Helper;
using Olymp.Sdk.ViewModels;
using System;
using System.ComponentModel.Composition;
using System.Reflection;
using System.Windows;

namespace Olymp.Plugins.DataBurning.Plugin
{
    [ExportPlugin(12000)]
    public class EntryPoint : EntryPointBase
    {
		public EntryPoint()
            : base("DataBurning.dll")
        {
            
        }
        public const string StringTableUri = "pack://application:,,,/DataBurning;Component/Resources/DataBurningStrings.xaml";
        public static event EventHandler<System.ComponentModel.CancelEventArgs> MainWindowClosing;

        protected override void OnPluginAssemblyLoaded(Assembly pluginAssembly)
        {
            // Merging into application-wide resources lets the plugin's string keys resolve from
            // any window.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(StringTableUri, UriKind.RelativeOrAbsolute) });
        }

        public override void OnStartup(System.Windows.Threading.Dispatcher uiDispatcher)
        {
            if(IsLicensed)
            {
                base.OnStartup(uiDispatcher);
                return;
            }
            // When no loading service is exported, nothing subscribes, so an unlicensed plugin
            // never starts in this session.
            var ploading = CompositionHelper.Default.Container.GetExportedValueOrDefault<IAppPluginsLoading>();
            if(ploading != null)
            {
                // Checking the flag first covers loading that finished before this call; both
                // branches end in the same subscription.
                if (ploading.IsPluginsLoadingCompleted)
                {
                    // Queued on the application dispatcher, so the subscription happens after
                    // OnStartup has returned.
                    Application.Current.Dispatcher.BeginInvoke(new Action(delegate ()
                    {
                        var appStore = CompositionHelper.Default.Container.GetExportedValueOrDefault<IAppStore>();
                        if(appStore != null)
                        {
                            appStore.SerialNumberActivated += appStore_SerialNumberActivated;
                        }
                    }));
                }
                else
                {
                    ploading.PluginsLoadingCompleted += delegate(object sender, EventArgs e)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(delegate()
                        {
                            var appStore = CompositionHelper.Default.Container.GetExportedValueOrDefault<IAppStore>();
                            if (appStore != null)
                            {
                                appStore.SerialNumberActivated += appStore_SerialNumberActivated;
                            }
                        }));
                    };
                }
            }
        }

        private void appStore_SerialNumberActivated(object sender, ActivationEventArgs e)
        {
            // The assembly check stops a repeated activation from running base startup again once
            // the plugin is loaded.
            if (IsLicensed && !IsPluginAssemblyLoaded)
            {
                base.OnStartup(Application.Current.Dispatcher);
            }
        }

        public override void OnMainWindowClosing(System.ComponentModel.CancelEventArgs e)
        {
            ReportEvent(MainWindowClosing, e);
        }

        private static bool IsLicensed
        {
            get
            {
                // Evaluated on every read, so a later activation can change the result.
                return LicenseHelper.IsFeatureAvailable(Ellemex.License.LicenseLimitationId.DataBurning);
            }
        }
    }
}
